/*
 * Turns a game manual, text file or image archive into numbered PNG pages named tmppdf-N.png in
 * the DATA folder and hands that folder to ViewEbook; it also fills the game list with pictures
 * from configured folders. OpenManual picks the file, trying other endings when needed, and sends
 * image archives to OpenComicBook and PDFs or text to ConvertManualToImages. PDF pages are made by
 * Ghostscript through a generated runit.bat, text is drawn onto page-sized bitmaps, and pages
 * larger than the NotifierCore.e() by f() limits are shrunk. After eight PDF pages, the rest are
 * rendered by RenderRemainingPages on the thread ami, which shares state through SearchFlags; both
 * conversion paths set SearchFlags.a and wait for that thread before deleting or rewriting the
 * page files.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

	public partial class MainForm : System.Windows.Forms.Form
	{
#region ============================  OPEN MANUAL PDFS ==================================
		/// <summary>
		/// Entry point for showing a manual; a is the requested path and may be replaced while
		/// other file endings are tried, so later steps work on whichever name was accepted.
		/// </summary>
		private void OpenManual(string a)
		{
			
			bool bTrimmed = false;
			
			if (SoundPlayer.l==1)
			{
				// the item is highlighted so let user view the info
				SoundPlayer.a(ref SoundPlayer.l);
			}
			// While RuntimeFlags2.t is above -0.5 each call only lowers it by 0.06 and returns:
			// starting from 0, the first nine calls return and the tenth goes on to open the
			// manual.
			if (RuntimeFlags2.t>- 0.5)
			{
				// check cancel out of info bubble
				RuntimeFlags2.t-=0.06;
				return;
			}
			try
			{
				// A .cbz name skips the lookup below; any exception from this test is swallowed,
				// so the normal lookup runs instead.
				if (StringUtil.aj(Path.GetExtension(a)) == ".cbz")
				{
					OpenComicBook(a);
					return;
				}
			}
			catch
			{
			}
			
			// Started before the file search; the no-file branch, both exception handlers and the
			// final view step each call StopWorker.
			TryStartWorker();
			// the little thumb scroller
			SearchFlags.d = 0;
			global::AppState.SearchText = "";
			global::AppState.mm = false;
			// Fallback chain: each time FileHelper.az returns false for the current name, the next
			// name is built from it with the ending cbr, cbz, txt and then nfo. The name is passed
			// by ref, so whatever az leaves in a is what the next step uses.
			if (!FileHelper.az(ref a))
			{
				// cannot find Game Manual so try next
				a = StringUtil.ap(a, 1, StringUtil.ai(a)-3)+"cbr";
				if (!FileHelper.az(ref a))
				{
					// cannot find Game Manual so try next
					a = StringUtil.ap(a, 1, StringUtil.ai(a)-3)+"cbz";
					if (!FileHelper.az(ref a))
					{
						// cannot find Game Manual so try next
						a = StringUtil.ap(a, 1, StringUtil.ai(a)-3)+"txt";
						if (!FileHelper.az(ref a))
						{
							// cannot find Game Manual so try next
							a = StringUtil.ap(a, 1, StringUtil.ai(a)-3)+"nfo";
							if (!FileHelper.az(ref a))
							{
								// none are available
								StopWorker();
								return;
							}
						}
					}
				}
			}
			// comic book archives are shown directly
			if (StringUtil.aj(StringUtil.@as(a, 3)) == "cbr" | StringUtil.aj(StringUtil.@as(a, 3)) == "cbz")
			{
				OpenComicBook(a);
				return;
			}
			// create a pdf for the txt and nfo - readme files display properly
			string com = "";
			// Text and nfo files are not rendered by Ghostscript: bTrimmed is passed to
			// ConvertManualToImages as bTXT, which makes it draw the text itself, and a non-empty
			// com also skips the existence check below.
			if (StringUtil.aj(StringUtil.@as(a, 3)) == "txt" | StringUtil.aj(StringUtil.@as(a, 3)) == "nfo")
			{
				// make a tmp pdf.pdf file from the nfo or txt file
				bTrimmed = true;
				com = "\"" + GetProgramFilesX86Path() + "\\gs\\bin\\enscript.exe" + "\" \"" + a + "\" -f Verdana14 -B --word-wrap -o \"" + global::AppState.AppPath + "\\DATA\\tmp.ps\"";
			}
			
				
			// change the filename from cbr, cbz to pdf, certain files dont show in GS so make a pdf anyway
			string CPDF;
			if (StringUtil.aj(StringUtil.@as(a, 4)) == ".pdf" | com != "")
			{
				CPDF = StringUtil.ap(a, 1, StringUtil.ai(a)-4);
			}
			else
			{
				CPDF = a;
			}
			// check that the manual exists
			if (com == "")
			{
				// Only non-text names reach this check; an exception thrown by the check stops the
				// worker before returning.
				try
				{
					if (Logger.cgn(a)==false)
					{
						
						Logger.h("PDF: " + a + " does not exist");
						return;
					}
				}
				catch
				{
				
					StopWorker();
					return;
				}
			}
			
			string strCode = ProcessLauncher.cgc(CPDF);
			// The page prefix is fixed as tmppdf, the name ConvertManualToImages,
			// RenderRemainingPages and OpenComicBook all use for the page files in DATA.
			strCode = "tmppdf";
			
			try
			{
				// A false result means no first page or no Ghostscript was found and the reason is
				// already logged; exceptions such as a failed copy or image load are logged with
				// their stack trace here.
				if ( ConvertManualToImages(a ,global::AppState.AppPath + "\\DATA" ,strCode,bTrimmed) == false)
				{
					
					return;
				}
			}
			catch (Exception exc)
			{
				Logger.h("Exception creating PNGs from PDF");
				Logger.h(exc.Message);
				Logger.h(exc.StackTrace);
				StopWorker();
				return;
			}
			
			// view the pdf
			try
			{
			
				// The worker is stopped before ViewEbook, and again in the handler if stopping or
				// viewing throws.
				StopWorker();
				
				ViewEbook(global::AppState.AppPath+"\\DATA");
			}
			catch (Exception exc)
			{
				StopWorker();
				Logger.h("Exception viewing creating PNGs from PDFs");
				Logger.h(exc.Message);
				Logger.h(exc.StackTrace);
			}
		}
		
		/// <summary>
		/// Produces tmppdf-N.png pages in folder b from source a (c is the prefix Ghostscript
		/// writes into, bTXT selects text drawing) and returns true once page 1 exists. Order
		/// matters: the background renderer is stopped first, old pages are deleted, new pages are
		/// made, every page is shrunk to fit, and for a PDF whose page 8 exists the renderer is
		/// restarted for the rest.
		/// </summary>
		private bool ConvertManualToImages(string a, string b, string c,bool bTXT)
		{
			bool functionReturnValue = false;
			global::System.IO.TextWriter objOut = null;
			//LOAD IMAGE
			Bitmap img = null;
			Graphics grp = null;
			string sText;
			int iPosition;
			Font wfont = null;
			Bitmap imgtext = null;
			Graphics grptext = null;
			string strLine;
			bool bTextToBig = false;
			int I;
			int l;
			Rectangle rctImage = default(Rectangle);
			
			// The pages are loaded and saved by GDI+, which takes the platform's separator only.
			b = StringUtil.ar(b, "\\", Logger.bqg);
			// Ghostscript is only required for PDFs; when it is missing the result is false and
			// nothing is deleted or created.
			if (false == Convert.ToBoolean(bTXT) && false == Logger.cgn(GetProgramFilesX86Path() + "\\gs\\gs\\bin\\gswin32c.exe")) {
				Logger.h("PDF Viewer exe not found at: " + GetProgramFilesX86Path() + "\\gs\\gs\\bin\\gswin32c.exe");
				functionReturnValue = false;
			}
			else {
				bool bCancelPreview = false;
				if (ami != null)
				{
					// Setting SearchFlags.a makes RenderRemainingPages leave its page loop after
					// its current page; the poll calls sk(20) and Reset() until the thread ends,
					// so it cannot write runit.bat or tmppdf pages while they are replaced here.
					SearchFlags.a = true;
					if (ami.IsAlive)
					{
						while (ami.IsAlive)
						{
							sk(20);
							this.Reset();
						}
					}
				}
				
				bCancelPreview = false;
				
				//a mix of a cbz, cbr, txt, nfo and not all files exist so we need to check for poorly ripped games
				if (false == bCancelPreview) {
					// remove the previous temporary files
					if (true == Logger.cgn(Convert.ToString(b + "\\" + "tmppdf" + ".pdf"))) {
						Logger.cgm(Convert.ToString(b + "\\" + "tmppdf" + ".pdf"));
					}
					if (true == Logger.cgn(Convert.ToString(b + "\\" + "tmppdf" + ".ps"))) {
						Logger.cgm(Convert.ToString(b + "\\" + "tmppdf" + ".ps"));
					}
					if (true == Logger.cgn(Convert.ToString(b + "\\" + "tmppdf" + ".png"))) {
						Logger.cgm(Convert.ToString(b + "\\" + "tmppdf" + ".png"));
					}
					// The sweep stops at the first index above 2 whose file is missing, so missing
					// files at indexes 0 to 2 do not end it early.
					for (I = 0; (I <= 4000); I++) {
						if (true == Logger.cgn(Convert.ToString(b + "\\" + "tmppdf" + "-" + StringUtil.dh(I) + ".png"))) {
							Logger.cgm(Convert.ToString(b + "\\" + "tmppdf" + "-" + StringUtil.dh(I) + ".png"));
						}
						else {
							if (I > 2) {
								break;
							}
						}
					}
					//copy the pdf to a temp pdf file
					if (false == Convert.ToBoolean(bTXT)) {
						// The PDF is copied to one fixed name that both the batch below and
						// RenderRemainingPages read; an existing copy is overwritten.
						File.Copy(a, Convert.ToString(b + "\\" + "tmppdf" + ".pdf"), true);
					}
					//ghostscript renders the first pages of the pdf into images
					if (false == Convert.ToBoolean(bTXT)) {
						// The line written before cd is built from the Program Files path; cmd's
						// cd does not switch the current drive on its own, so the drive has to be
						// selected in the script first.
						objOut = new StreamWriter(File.Create(global::AppState.AppPath + "\\DATA\\runit.bat"), all);
						objOut.WriteLine("");
						objOut.WriteLine(StringUtil.ap(GetProgramFilesX86Path(), 1, 2));
						objOut.WriteLine("cd \"" + GetProgramFilesX86Path() + "\\gs\\gs\\bin\"");
						//pdf
						if (false == Convert.ToBoolean(bTXT)) {
							// Only pages 1 to 8 are rendered here and the remainder is left to
							// RenderRemainingPages; %%d is the batch escape for Ghostscript's page
							// number, giving tmppdf-1.png to tmppdf-8.png with c as tmppdf. When
							// AppState.jw is 0 pages are rendered at 160 dpi without
							// anti-aliasing, otherwise at 140 dpi with 4-bit text and graphics
							// anti-aliasing.
							if (0 == global::AppState.jw) {
								objOut.WriteLine("gswin32c.exe -dNOPAUSE -dQUIET -dFirstPage=1 -dLastPage=8 -sDEVICE=png16m -r160x160 -o \"" + b + "\\" + c + "-%%d.png\" \"" + b + "\\" + "tmppdf" + ".pdf\" ");
							}
							else {
								objOut.WriteLine("gswin32c.exe -dNOPAUSE -dQUIET -dGraphicsAlphaBits=4 -dTextAlphaBits=4 -dFirstPage=1 -dLastPage=8 -sDEVICE=png16m -r140x140 -o \"" + b + "\\" + c + "-%%d.png\" \"" + b + "\\" + "tmppdf" + ".pdf\" ");
							}
						}
						else {
							if (0 == global::AppState.jw) {
								objOut.WriteLine("gswin32c.exe -dNOPAUSE -dQUIET -sDEVICE=png16m -r220x220 -o \"" + b + "\\" + c + "-%%d.png\" \"" + b + "\\" + "tmppdf" + ".pdf\" ");
							}
							else {
								objOut.WriteLine("gswin32c.exe -dNOPAUSE -dQUIET -dGraphicsAlphaBits=4 -dTextAlphaBits=4 -sDEVICE=png16m -r140x140 -o \"" + b + "\\" + c + "-%%d.png\" \"" + b + "\\" + "tmppdf" + ".pdf\" ");
							}
						}
						objOut.Flush();
						objOut.Close();
						objOut.Dispose();
						ProcessLauncher.a("cmd.exe /c \"" + global::AppState.AppPath + "\\DATA\\runit.bat\"", 0, true);
					}
					//end of pdfs previewer**********************
					//**********************************************
					
					//if it is a txt then read the text and break it up into chunks
					else {
						// one page sized image per chunk of text
						img = new Bitmap(global::AppState.ScreenWidth, Convert.ToInt32((global::AppState.ScreenWidth * 1.415)));
						grp = Graphics.FromImage(img);
						iPosition = 1;
						StreamReader file = Logger.cgo(a);
						sText = file.ReadToEnd();
						file.Close();
						file.Dispose();
						// An empty file becomes one space; with length 1 and iPosition 1 the page
						// loop below never runs, so no page is saved and the page-1 check later
						// fails.
						if (sText + "" == "") {
							sText = " ";
						}
						iPosition = 1;
						wfont = new Font(new FontFamily("Arial"), Convert.ToInt32(global::AppState.ScreenWidth / 40.0), FontStyle.Regular, GraphicsUnit.Pixel);
						// The text area is 88% of the page width and the page height less 12% of
						// the width, centred: with ScreenWidth 1000 the page is 1000x1415, the
						// area 880x1295 with 60-pixel margins, and the Arial font 25 pixels.
						imgtext = new Bitmap(Convert.ToInt32(img.Width * 0.88), Convert.ToInt32(img.Height - img.Width * 0.12));
						grptext = Graphics.FromImage(imgtext);
						grptext.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
						// Positions start at 1. Each pass produces one page, starting from
						// iPosition, until a pass finds that the remaining text fits.
						while (iPosition < sText.Length) {
							strLine = "";
							bTextToBig = false;
							strLine = StringUtil.ao(sText, iPosition);
							checked {
								for (I = iPosition + 1; I <= StringUtil.ai(sText); I += 28) {
									//calculate possible size of the text
									if ((int)System.Math.Round(grptext.MeasureString(StringUtil.ap(sText, iPosition, I - iPosition), wfont, new SizeF(imgtext.Width, imgtext.Height + 10)).Height) > imgtext.Height) {
										bTextToBig = true;
										//loop back to a break to get the max size of text that fits one page
										while ((int)System.Math.Round(grptext.MeasureString(StringUtil.ap(sText, iPosition, I - iPosition), wfont, new SizeF(imgtext.Width, imgtext.Height + 10)).Height) > imgtext.Height) {
											for (l = 0; l <= 150; l++) {
												I += -1;
												string schar = StringUtil.ap(sText, I, 1);
												if (schar == " " || schar == "\n" || schar == "\r") {
													break;
												}
											}
										}
										strLine = StringUtil.ap(sText, iPosition, I - iPosition);
										iPosition = I + 1;
										break;
									}
								}
							}
							grp.Clear(Color.White);
							grptext.Clear(Color.White);
							grptext.DrawString(strLine, wfont, new SolidBrush(Color.Black), new RectangleF(0, 0, imgtext.Width, imgtext.Height), null);
							grp.DrawImageUnscaled(imgtext, new Point(Convert.ToInt32((img.Width - imgtext.Width) / 2.0), Convert.ToInt32((img.Height - imgtext.Height) / 2.0)));
							checked{
								// Page files are numbered from AppState.ki, which is incremented
								// before each save and is not reset in this method, so the names
								// continue from its current value; the checked block turns an
								// overflow into an OverflowException.
								global::AppState.ki += 1;
							}
							img.Save(b + Logger.bqg + "tmppdf" + "-" + Convert.ToString(global::AppState.ki) + ".png", System.Drawing.Imaging.ImageFormat.Png);
							// If no step overflowed, strLine keeps what StringUtil.ao returned at
							// the top of the pass and bTextToBig stays false, so that page is the
							// last one.
							if (true ^ Convert.ToBoolean(bTextToBig)) {
								break;
							}
						}
						GraphicsUtil.a(ref grptext);
						GraphicsUtil.a(ref imgtext);
						GraphicsUtil.a(ref img);
						GraphicsUtil.a(ref grp);
						wfont.Dispose();
						wfont = null;

					}
				}
				//end of text option !!!!!*********
				
				//check for pdfs
				if (false == Logger.cgn(Convert.ToString(b + "\\" + "tmppdf" + "-1" + ".png"))) {
					// Page 1 marks success for both the PDF and the text path; without it the
					// worker is stopped and false returned.
					this.StopWorker();
					Logger.h("Game Manual images not found");
					functionReturnValue = false;
				}
				else {
					
					if (false == bCancelPreview) {
						SolidBrush textColor = new SolidBrush(Color.DimGray);
						SolidBrush bkColor = new SolidBrush(Color.Black);
						//convert pages Image
						double dimOp = 0;
						Graphics graphicsImage = null;
						checked {
							// Pages are checked from 1 upward until the first missing number, and
							// only those wider than NotifierCore.e() or taller than f() are
							// rewritten in place. The factor fits ScreenWidth, capped at e(), to
							// the width, then drops if the height would exceed f(): with e() 1920,
							// f() 1080 and ScreenWidth 1920, a 1360x1760 page gets 1920/1360,
							// giving height 2485, so it becomes 1080/1760 and the page is saved at
							// 835x1080.
							for (I = 1; I <= 4000; I++) {
								if (false == Logger.cgn(Convert.ToString(b + "\\" + "tmppdf" + "-" + I + ".png"))) {
									break;
								}
								this.Reset();
								System.Drawing.Bitmap Img = new System.Drawing.Bitmap(Convert.ToString(b + Logger.bqg + "tmppdf" + "-" + I + ".png"));
								int iScale = (int)(global::AppState.ScreenWidth);
								if (iScale > AppHost.NotifierCore.e()) {
									iScale = (int)(AppHost.NotifierCore.e());
								}
								dimOp = iScale / (double)(Img.Width);
								if (((double)(Img.Height * dimOp)) > AppHost.NotifierCore.f()) {
									dimOp = AppHost.NotifierCore.f() / (double)(Img.Height);
								}
								if (Img.Width > AppHost.NotifierCore.e() | Img.Height > AppHost.NotifierCore.f()) {
									Bitmap ImgNew = new Bitmap(Convert.ToInt32(Img.Width * dimOp), Convert.ToInt32(Img.Height * dimOp));
									graphicsImage = Graphics.FromImage(ImgNew);
									//store image rectangle
									rctImage.X = 0;
									rctImage.Y = 0;
									rctImage.Width = ImgNew.Width;
									rctImage.Height = ImgNew.Height;
									//fix up image
									if (0 == global::AppState.jw) {
										//fix up smoothing, contrast for text
										graphicsImage.CompositingQuality = CompositingQuality.HighQuality;
										graphicsImage.SmoothingMode = SmoothingMode.HighQuality;
										graphicsImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
										graphicsImage.PixelOffsetMode = PixelOffsetMode.HighQuality;
									}
									graphicsImage.DrawImage(Img, 0, 0, Convert.ToInt32(Img.Width * dimOp), Convert.ToInt32(Img.Height * dimOp));
									// GDI+ keeps a file locked while a Bitmap loaded from it is
									// alive, so the source bitmap is let go before the scaled page
									// is saved over the same name.
									GraphicsUtil.a(ref Img);
									ImgNew.Save(b + Logger.bqg + "tmppdf" + "-" + Convert.ToString(I) + ".png", System.Drawing.Imaging.ImageFormat.Png);
									GraphicsUtil.a(ref ImgNew);
									GraphicsUtil.a(ref graphicsImage);
								}
								else {
									GraphicsUtil.a(ref Img);
								}
							}
						}
						GraphicsUtil.a(ref graphicsImage);
					}// end of bool cancel
					
					//done generic pdf convert *************************
					//when page 8 exists the remaining pages are rendered in the background
					if (true == Logger.cgn(Convert.ToString(b + "\\" + "tmppdf" + "-" + 8 + ".png")) & false == bTXT) {
						// SearchFlags.a is cleared so the new thread does not stop after its first
						// page, SearchFlags.d = 8 makes its first batch start at page 9, and
						// SearchFlags.b carries the folder. As a background thread at below-normal
						// priority it does not keep the process alive.
						SearchFlags.a = false;
						//set to false to add to the list
						SearchFlags.d = 8;
						ami = new Thread(new ThreadStart(RenderRemainingPages));
						ami.IsBackground = true;
						ami.Priority = ThreadPriority.BelowNormal;
						SearchFlags.b = b;
						SearchFlags.c = c;
						ami.Start();
						//give it a little time
						sk(500);
					}
					this.StopWorker();
					functionReturnValue = true;
				}
			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Runs on thread ami: renders tmppdf.pdf in batches of eight pages after SearchFlags.d,
		/// scales each page like ConvertManualToImages and stores it as the next tmppdf-N.png while
		/// the viewer is open. It ends when a batch lacks a page, when SearchFlags.a is set after a
		/// page, or when AppState.a() returns false.
		/// </summary>
		private void RenderRemainingPages()
		{
			Rectangle rctImage = default(Rectangle);
			
			bool bExit = false;
			SolidBrush textColor = new SolidBrush(Color.DimGray);
			SolidBrush bkColor = new SolidBrush(Color.Black);
			
			int w = AppHost.NotifierCore.e();
			int h = AppHost.NotifierCore.f();
			
			//bitmap editing variable
			Graphics graphicsImage = null;
			double rMulti;
			int I = 0;
			// Leftover tmppdftmp files from an earlier run are removed first so a stale file is
			// not taken for a newly rendered page.
			checked {
				// first remove the existing tmp files
				for (I = 0; I <= 7; I++) {
					if (true == Logger.cgn(Convert.ToString(SearchFlags.b + "\\" + "tmppdftmp-" + StringUtil.dh((1 + I)) + ".png"))) {
						Logger.cgm(Convert.ToString(SearchFlags.b + "\\" + "tmppdftmp-" + StringUtil.dh((1 + I)) + ".png"));
					}
				}
				while (false == Convert.ToBoolean(bExit)) {
					//ghostscript the next eight pages
					if (false == global::AppState.a()) {
						// This return, like the one inside the page loop, skips the final
						// temp-file clean-up.
						return;
					}
					// runit.bat is rewritten for each batch; it is the same file
					// ConvertManualToImages writes, which is why that method waits for this thread
					// before writing it.
					StreamWriter objOut = new StreamWriter(File.Create(global::AppState.AppPath + "\\DATA\\runit.bat"), all);
					objOut.WriteLine("");
					objOut.WriteLine(StringUtil.ap(GetProgramFilesX86Path(), 1, 2));
					objOut.WriteLine("cd \"" + GetProgramFilesX86Path() + "\\gs\\gs\\bin\"");
					// The range is d+1 to d+8 and Ghostscript numbers its output from 1 in each
					// run, so with d at 8 pages 9 to 16 arrive as tmppdftmp-1 to tmppdftmp-8. jw 0
					// selects 200 dpi, anything else 140 dpi with anti-aliasing.
					if (0 == global::AppState.jw) {
						objOut.WriteLine("gswin32c.exe -dNOPAUSE -dQUIET -dFirstPage=" + Convert.ToString(SearchFlags.d + 1) + " -dLastPage=" + Convert.ToString(SearchFlags.d + 8) + " -sDEVICE=png16m -r200x200 -o \"" + SearchFlags.b + "\\tmppdftmp-%%d.png\" \"" + SearchFlags.b + "\\" + "tmppdf" + ".pdf\" ");
					}
					else {
						objOut.WriteLine("gswin32c.exe -dNOPAUSE -dQUIET -dGraphicsAlphaBits=4 -dTextAlphaBits=4 -dFirstPage=" + Convert.ToString(SearchFlags.d + 1) + " -dLastPage=" + Convert.ToString(SearchFlags.d + 8) + " -sDEVICE=png16m -r140x140 -o \"" + SearchFlags.b + "\\tmppdftmp-%%d.png\" \"" + SearchFlags.b + "\\" + "tmppdf" + ".pdf\" ");
					}
					objOut.Close();
					objOut.Dispose();
					ProcessLauncher.a("cmd.exe /c \"" + global::AppState.AppPath + "\\DATA\\runit.bat\"", 0, true);
					//generate tmppdftmp bitmaps
					for (I = 0; I <= 7; I++) {
						if (false == global::AppState.a()) {
							return;
						}
						// A missing tmppdftmp file ends the renderer: a 13-page PDF gives
						// tmppdftmp-1 to -5 for pages 9 to 13, and the sixth is missing.
						if (false == Logger.cgn(Convert.ToString(SearchFlags.b + "\\" + "tmppdftmp-" + StringUtil.dh((1 + I)) + ".png"))) {
							// no more pages
							bExit = true;
							break;
						}
						System.Drawing.Bitmap Img = new System.Drawing.Bitmap(Convert.ToString(SearchFlags.b + Logger.bqg + "tmppdftmp-" + StringUtil.dh((1 + I)) + ".png"));
						int iScale = (int)(global::AppState.ScreenWidth);
						if (iScale > w) {
							iScale = (int)(w);
						}
						// Same scaling rule as ConvertManualToImages, with w and h read from
						// NotifierCore.e() and f() once at thread start.
						rMulti = iScale / (double)(Img.Width);
						if (((double)(Img.Height * rMulti)) > h) {
							rMulti = h / (double)(Img.Height);
						}
						if (Img.Width > w | Img.Height > h) {
							Bitmap ImgNew = new Bitmap(Convert.ToInt32(Img.Width * rMulti), Convert.ToInt32(Img.Height * rMulti));
							graphicsImage = Graphics.FromImage(ImgNew);
							//store image rectangle
							rctImage.X = 0;
							rctImage.Y = 0;
							rctImage.Width = ImgNew.Width;
							rctImage.Height = ImgNew.Height;
							//fix up image
							if (0 == global::AppState.jw) {
								//fix up smoothing, contrast for text
								graphicsImage.CompositingQuality = CompositingQuality.HighQuality;
								graphicsImage.SmoothingMode = SmoothingMode.HighQuality;
								graphicsImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
							}
							graphicsImage.DrawImage(Img, 0, 0, Convert.ToInt32(Img.Width * rMulti), Convert.ToInt32(Img.Height * rMulti));
							GraphicsUtil.a(ref Img);
							Logger.cgm(Convert.ToString(SearchFlags.b + "\\" + "tmppdftmp-" + (I + 1) + ".png"));
							ImgNew.Save(SearchFlags.b + Logger.bqg + "tmppdf" + "-" + Convert.ToString(SearchFlags.d + 1) + ".png", System.Drawing.Imaging.ImageFormat.Png);
							GraphicsUtil.a(ref ImgNew);
						}
						else {
							GraphicsUtil.a(ref Img);
							// Small pages are copied rather than re-encoded, and the temp file is
							// deleted so the next batch can reuse the name.
							File.Copy(Convert.ToString(SearchFlags.b + "\\" + "tmppdftmp-" + (I + 1) + ".png"), Convert.ToString(SearchFlags.b + "\\" + "tmppdf" + "-" + Convert.ToString(SearchFlags.d + 1) + ".png"), true);
							Logger.cgm(Convert.ToString(SearchFlags.b + "\\" + "tmppdftmp-" + (I + 1) + ".png"));
						}
						// d advances once per stored page, so the next file is tmppdf-(d+1) and
						// the next batch starts at page d+1; with d at 8 the first page stored is
						// tmppdf-9.
						SearchFlags.d += 1;
						// stop when asked to cancel
						if (SearchFlags.a) {
							// The flag is only read after a page is stored, so a running
							// Ghostscript batch finishes and one more page is stored before the
							// thread ends.
							bExit = true;
							break;
						}
					}
				}
				GraphicsUtil.a(ref graphicsImage);
				// delete the temp thumbs
				for (I = 0; I <= 7; I++) {
					// delete the temp thumbs
					if (true == Logger.cgn(Convert.ToString(SearchFlags.b + "\\" + "tmppdftmp-" + StringUtil.dh((1 + I)) + ".png"))) {
						Logger.cgm(Convert.ToString(SearchFlags.b + "\\" + "tmppdftmp-" + StringUtil.dh((1 + I)) + ".png"));
					}
				}
			}// done********
		}
		
		// make from cbz
		private void OpenComicBook(string a)
		{
			//make into backslashes
			a = StringUtil.ar(a, "\\", Logger.bqg);
			// Shows an image archive as pages: its images are unpacked into DATA\TMPEXTRACT,
			// sorted, scaled and written as tmppdf-1.png upward in DATA, then ViewEbook is given
			// that folder. The same SoundPlayer and RuntimeFlags2 gates as OpenManual apply here.
			if (SoundPlayer.l==1)
			{
				// the item is highlighted so let user view the info
				SoundPlayer.a(ref SoundPlayer.l);
			}
			
			if (RuntimeFlags2.t>- 0.5)
			{
				// check cancel out of info bubble
				RuntimeFlags2.t-=0.06;
				return;
			}
			
			TryStartWorker();
			FileHelper.blz = true; //prevent handlezip from terminating thread  dsiplaybmps
			try
			{
				// a pdf named archive is extracted as cbz
				if (StringUtil.aj(Path.GetExtension(a)) == ".pdf")
				{
					// Only the name changes, so a file Manual.pdf is opened as Manual.cbz.
					a = StringUtil.ar(a, ".pdf", ".cbz");
				}
				SearchFlags.d = 0;
				global::AppState.SearchText = "";
				global::AppState.mm = false;
				// Windows will not delete a folder that is the current directory, and a previous
				// call leaves the current directory inside TMPEXTRACT, so it is moved to AppPath
				// before the clean-up.
				Directory.SetCurrentDirectory(global::AppState.AppPath);
				// clean up tmp dir
				try
				{
					// Each clean-up step swallows its own exception, so a missing or locked
					// TMPEXTRACT does not stop the archive from being opened.
					FileHelper.ac(StringUtil.ar(global::AppState.AppPath + "\\DATA\\TMPEXTRACT","\\",Logger.bqg));
				}
				catch
				{
					
				}
				
				// clean up tmp dir
				try
				{
					StringUtil.h(StringUtil.ar(global::AppState.AppPath + "\\DATA\\TMPEXTRACT","\\",Logger.bqg));
				}
				catch
				{
					
				}
				
				this.Reset();
				sk(5);
				Directory.SetCurrentDirectory(StringUtil.ar(global::AppState.AppPath + "\\DATA\\TMPEXTRACT","\\",Logger.bqg));
				FileHelper.bc(a, global::AppState.AppPath + "\\DATA\\TMPEXTRACT");
				
				// check for images
				if (StringUtil.bj(FileHelper.ax(global::AppState.AppPath + "\\DATA\\TMPEXTRACT", "*.*", "*.png;*.gif;*.jpg;*.jpeg;*.bmp;*.tif;*.tiff", true, false)) < 0)
				{
					
					// When StringUtil.bj of the image list is below 0 the worker stops and nothing
					// is shown; the same query runs again to fill ss.
					StopWorker();
					return;
				}
				System.String[] ss = FileHelper.ax(global::AppState.AppPath + "\\DATA\\TMPEXTRACT", "*.*", "*.png;*.gif;*.jpg;*.jpeg;*.bmp;*.tif;*.tiff", true, false);
				// stop the background page renderer
				if (ami != null)
				{
					// The background PDF renderer writes tmppdf pages in DATA, so it is stopped
					// with the same flag-and-wait as in ConvertManualToImages before those pages
					// are deleted.
					SearchFlags.a = true;
					if (ami.IsAlive)
					{
						// give it time to exit while loop
						while (ami.IsAlive)
						{
							this.Reset();
							sk(20);
						}
					}
				}
				int I = 0;
				do
				{
					// Same stop rule as the PDF sweep: the first missing index above 2 ends it,
					// and a failed delete is skipped so the sweep carries on.
					try
					{
						// delete the temp thumbs
						if (true == Logger.cgn(global::AppState.AppPath + "\\DATA\\" + "tmppdf" + "-" + I + ".png"))
						{
							Logger.cgm(StringUtil.ar(global::AppState.AppPath + "\\DATA\\" + "tmppdf" + "-" + I + ".png","\\",Logger.bqg));
						}
						else
						{
							if (I > 2)
							{
								break;
							}
						}
					}
					catch
					{
						
					}
					
					I++;
				} while (I <= 4000);
				//sort the images in the extract directory and place in the temp dir renamed
				Array.Sort(ss);
				//bitmap editing variable
				Graphics graphicsImage = null;
				// Both offsets stay 0 in this method, so each image is drawn at the top of its
				// page with no added band.
				int iYOffset = 0;
				int iYBkOffset = 0;
				SolidBrush textColor = new SolidBrush(Color.DimGray);
				SolidBrush bkColor = new SolidBrush(Color.Black);
				int w = AppHost.NotifierCore.e();
				int h = AppHost.NotifierCore.f();
				Rectangle rctImage = default(Rectangle);
				double rMulti;
				for (I = 0; I <= StringUtil.bj(ss); I++)
				{
					this.Reset();
					System.Drawing.Bitmap Img = new System.Drawing.Bitmap(ss[I]);
					
					// scale the image to the screen
					int iScale = (int)(global::AppState.ScreenWidth);
					if (iScale > w)
					{
						iScale = (int)(w);
					}
					rMulti = iScale / (double)(Img.Width);
					if (((double)(Img.Height * rMulti)) > h)
					{
						rMulti = h / (double)(Img.Height);
					}
					// Images over either limit are shrunk onto a black background; the others take
					// the else branch and are enlarged by the same factor. With w 1920, h 1080 and
					// ScreenWidth 1920, a 600x800 image gets 1920/600 = 3.2, its height 2560 is
					// too tall, so the factor becomes 1080/800 = 1.35 and the page is 810x1080.
					if (Img.Width > w | Img.Height > h)
					{
						Bitmap ImgNew = new Bitmap(Convert.ToInt32(Img.Width * rMulti), Convert.ToInt32(Img.Height * rMulti) + iYOffset + iYBkOffset);
						graphicsImage = Graphics.FromImage(ImgNew);
						//store image rectangle
						rctImage.X = 0;
						rctImage.Y = 0;
						rctImage.Width = ImgNew.Width;
						rctImage.Height = ImgNew.Height;
						// add black bkground
						graphicsImage.FillRectangle(bkColor, rctImage);
						//fix up smoothing, contrast for text
						if (0 == global::AppState.jw)
						{
							graphicsImage.CompositingQuality = CompositingQuality.HighQuality;
							graphicsImage.SmoothingMode = SmoothingMode.HighQuality;
							graphicsImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
						}
						graphicsImage.DrawImage(Img, 0, iYOffset, Convert.ToInt32(Img.Width * rMulti), Convert.ToInt32(Img.Height * rMulti));

						graphicsImage.DrawLine(Pens.Black, 0, iYOffset, rctImage.Width, iYOffset);
						graphicsImage.DrawLine(Pens.Black, 0, rctImage.Height - iYBkOffset, rctImage.Width, rctImage.Height - iYBkOffset);

						GraphicsUtil.a(ref Img);
						ImgNew.Save(StringUtil.ar(global::AppState.AppPath + "\\DATA\\", "\\", Logger.bqg) + "tmppdf" + "-" + Convert.ToString(I + 1) + ".png", System.Drawing.Imaging.ImageFormat.Png);
						GraphicsUtil.a(ref ImgNew);
					}
					else
					{
						//resize the image
						GraphicsUtil.a(ref Img);
						// The file is loaded again from ss[I] after the first bitmap is let go,
						// and this enlargement uses default Graphics settings with no jw check.
						Bitmap iMg = new Bitmap(ss[I]);
						Bitmap ImgA = new Bitmap(Convert.ToInt32(iMg.Width * rMulti), Convert.ToInt32(iMg.Height * rMulti));

						Graphics fg = Graphics.FromImage(ImgA);
						fg.DrawImage(iMg, 0, 0, Convert.ToInt32(iMg.Width * rMulti), Convert.ToInt32(iMg.Height * rMulti));
						
						GraphicsUtil.a(ref iMg);
						ImgA.Save(StringUtil.ar(global::AppState.AppPath + "\\DATA\\", "\\", Logger.bqg) + "tmppdf" + "-" + Convert.ToString(I + 1) + ".png", System.Drawing.Imaging.ImageFormat.Png);
						GraphicsUtil.a(ref fg);
						GraphicsUtil.a(ref ImgA);
					}
				}
				
				GraphicsUtil.a(ref graphicsImage);
				StopWorker();
				ViewEbook(global::AppState.AppPath + "\\DATA");
			}
			catch (Exception exc)
			{
				// Any failure in unpacking, scaling or saving is logged here and ends the call
				// with the worker stopped.
				Logger.h("Error creating comic book files");
				Logger.h(exc.Message);
				Logger.h(exc.StackTrace);
				
				StopWorker();
				return;
			}
		}
#endregion




#region =================================================================== PICTURES

		/// <summary>
		/// Fills GameList.i from index 1 with image files found in the folders listed under
		/// Pictures/Paths (default c:\), then shuffles the filled entries. Whenever AppState.ee is
		/// set during the scan it returns at once, leaving a partial list and no shuffle.
		/// </summary>
		private void LoadPictures()
		{
			
			GameList.ClearGameList();
			int iCnt = 1;
			
			string[] carr;
			// When StringUtil.af of the value and ";" is above 0 the value is split into several
			// folders; otherwise the whole value is one folder.
			if (StringUtil.af(ConfigReader.a("Pictures","Paths","c:\\"), ";") > 0)
			{
				carr = StringUtil.av(ConfigReader.a("Pictures","Paths","c:\\"), ";");
			}
			else
			{
				carr = new string[1];
				carr[0]=ConfigReader.a("Pictures","Paths","c:\\");
			}
			int l;
			int upper = StringUtil.bj(carr);
			for (l = 0; l <= upper; l++)
			{
				carr[l] = StringUtil.ay(carr[l]);
				// Each folder is passed through StringUtil.ay, then [myvideos] is replaced with
				// FileHelper.at() and [mypictures] with the user's Pictures folder.
				carr[l] = ProcessLauncher.a(carr[l], "[myvideos]", FileHelper.at());
				carr[l] = ProcessLauncher.a(carr[l], "[mypictures]", Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
				try
				{
					// game is running  return without doing anything
					if (global::AppState.ee)
					{
						return;
					}
					// A folder is only read when FileHelper.t returns true for it; an exception
					// anywhere in one folder is swallowed and the next folder is tried.
					if (FileHelper.t(ref carr[l]))
					{
						FileSystemInfo[] di = FileHelper.ad(carr[l],"*.*","*.png;*.gif;*.jpg;*.jpeg;*.bmp",true);
						for (int i = 0; i < di.Length; i = unchecked(i + (int) 1))
						{
							FileSystemInfo child = di[i];
							// game is running  return without doing anything
							if (global::AppState.ee)
							{
								return;
							}
							//directories are skipped
							if ( !(child is DirectoryInfo) )
							{
								// Each file fills one entry: its full path in d, the literal
								// "pictures" in p and part of its name in e; ListCount follows the
								// last filled index.
								GameList.i[iCnt].d = child.FullName;
								GameList.i[iCnt].p = "pictures";
								GameList.i[iCnt].e = StringUtil.ap(child.Name, 1, StringUtil.ac(child.Name, ".") - 1);
								global::AppState.ListCount = iCnt;
								iCnt = checked (iCnt + 1);
								// The scan stops once iCnt passes StringUtil.bj(GameList.i); the
								// same test after the inner loop ends the folder loop too, so no
								// entry past that bound is written.
								if (iCnt > StringUtil.bj(GameList.i))
								{
									break;
								}
							}
						}
					}
				}
				catch
				{
					
				}
				
				if (iCnt > StringUtil.bj(GameList.i))
				{
					break;
				}
			}
			
			hb();
			// fix where II is zero
			if (StringUtil.ai(GameList.i[1].e) == 0)
			{
				// add a default screenshot
				GameList.i[1].e = Resources.AppSettings.ia;
				GameList.i[1].d = "";
				// When entry 1 has an empty title after the scan, it gets a default title and
				// empty path, the three counters are set to 1, and the shuffle is skipped.
				global::AppState.ListCount = 1;
				global::AppState.ol = 1;
				global::AppState.nk = 1;
				return;
			}
			//randomize all positions in array
			StringUtil.ba();
			int m;
			// Each position m from 1 to ListCount is swapped with a target from StringUtil.bb();
			// the clamps keep it in 1..ListCount, so index 0 and unfilled entries never move. With
			// ListCount 5 and 0.6 from bb the target is round(0.6*4+1) = round(3.4) = 3.
			int loopTo = global::AppState.ListCount;
			for (m = 1; m <= loopTo; m++)
			{
				int iTar = (int) Math.Round(StringUtil.bb() * ( global::AppState.ListCount - 1) + 1.0f);
				// cant be zero
				if (iTar == 0)
				{
					iTar = 1;
				}
				// cant go past end
				if (iTar > global::AppState.ListCount)
				{
					iTar = global::AppState.ListCount;
				}
				GameList.GameEntry Temp = GameList.i[iTar];
				GameList.i[iTar] = GameList.i[m];
				GameList.i[m] = Temp;
			}
		}




#endregion

#region ================== MEDIA all
		/// <summary>
		/// Both overloads call ot with false as the second argument and an empty string as the
		/// third; this form passes false first, the other passes its argument a.
		/// </summary>
		private void ScanMedia()
		{
			//actual scan of media directories for media as per config
			ot(false, false, "");
		
		}
		
		private void ScanMedia(bool a)
		{
			ot(a, false, "");
		}
#endregion
	}
