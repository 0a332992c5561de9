/*
 * Computes a vertical anchor in the shared AppState.oe rectangle from AppState, FontMetrics and
 * InputState values. It then steps down through up to four label lines for the item chosen by
 * AppState.si, passing each position and a LabelKeys text to qi. Every line sits at oe.X + 8 and
 * oe.Y + 4 + oe.Height. oe.Y then grows by the height of app's "W" entry plus a gap. Many si
 * values end the sequence early, and most exits call jc. The measureOnly and silent flags suppress
 * the qi calls while oe is still updated.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;

public partial class MainForm : Form
{
	private void PositionLabels(bool measureOnly, bool silent)
	{
		string text = default(string);
		// The base spacing of 2 is raised by ez/1200 when fp or fq is set, otherwise by fa/1200.
		// Convert.ToInt32 rounds halves to even, so fa = 3000 gives 2 + 2 = 4.
		int gap = 2;
		if (AppState.fa > 1200 || AppState.ez > 1200)
		{
			if (AppState.fp || AppState.fq)
			{
				gap += Convert.ToInt32((double)AppState.ez / 1200.0);
			}
			else
			{
				gap += Convert.ToInt32((double)AppState.fa / 1200.0);
			}
		}
		if (AppState.ez > 480 || AppState.gg > 0)
		{
			AppState.oe.Y = 160;
			// The bands add up: ez + gg = 1080 gives 160 + 60 + 10 = 230. The 720–800 band needs
			// fa of at least 1200.
			if (AppState.ez + AppState.gg > 719 & AppState.ez + AppState.gg < 801 & AppState.fa > 1199)
			{
				AppState.oe.Y += 26;
			}
			if (AppState.ez + AppState.gg > 800)
			{
				AppState.oe.Y += 60;
			}
			if (AppState.ez + AppState.gg > 1000)
			{
				AppState.oe.Y += 10;
			}
		}
		else
		{
			AppState.oe.Y = 160;
		}
		if (AppState.dy)
		{
			AppState.oe.Y -= 15;
		}
		// lx discards the value computed so far and restarts from 24. When mj is set it adds 44
		// plus twice FontMetrics.m.
		if (AppState.lx)
		{
			AppState.oe.Y = 24;
			if (AppState.dy)
			{
				AppState.oe.Y -= 10;
			}
			if (AppState.mj)
			{
				AppState.oe.Y += 44;
			}
			if (AppState.mj)
			{
				AppState.oe.Y += FontMetrics.m * 2;
			}
		}
		if (AppState.hm > 1.0)
		{
			AppState.oe.Y += 30;
			if (AppState.hm > 1.5)
			{
				AppState.oe.Y += 15;
			}
			if (AppState.hm > 3.0)
			{
				AppState.oe.Y += 68;
			}
		}
		if (!InputState.h & FontMetrics.s > 0)
		{
			AppState.oe.Y += Convert.ToInt32((double)FontMetrics.m * 2.15 * (double)FontMetrics.q);
		}
		// When InputState.h is set, all the earlier arithmetic is replaced by bnj.ad.Y.
		if (InputState.h)
		{
			AppState.oe.Y = InputState.bnj.ad.Y;
		}
		// Y moves up by oe.Height because each qi call adds oe.Height back.
		AppState.oe.Y -= AppState.oe.Height;
		// With qs set, a normal call only sets oe.Y and stops here. oe.X is left unchanged.
		if (AppState.qs & !measureOnly & !silent)
		{
			return;
		}
		// Catalog entries with b set get no labels and no jc call.
		if (ItemCatalog.t[AppState.si].b)
		{
			return;
		}
		if (!ItemCatalog.t[AppState.si].g)
		{
			text = LabelTexts.LabelKeys.ew;
		}
		else if (AppState.si != 120 && AppState.si != 121 && AppState.si != 125 && AppState.si != 1205)
		{
			text = LabelTexts.LabelKeys.fc;
		}
		// X drops by 2 on every call that gets this far, so the shift builds up across repeated
		// calls.
		AppState.oe.Y--;
		AppState.oe.X -= 2;
		if (FontMetrics.m > 8)
		{
			AppState.oe.Y -= 3;
		}
		// Once X falls below 1, the method exits without any label or jc call.
		if (AppState.oe.X < 1)
		{
			return;
		}
		// The first line is skipped for si 8, 9, 25, 45 and 70. It is also skipped for 20 and 21
		// when CacheReference.bv is set and hf is not.
		if (AppState.si != 8 && AppState.si != 9 && AppState.si != 70 && AppState.si != 25 && AppState.si != 45 && (AppState.si != 20 && AppState.si != 21 || !CacheReference.bv || AppState.hf) && !silent && !measureOnly && !AppState.qs)
		{
			qi(AppState.oe.X + 8, AppState.oe.Y + 4 + AppState.oe.Height, text);
		}
		AppState.oe.Y += app[TextHelper.s("W")].Height + gap;
		if (AppState.si != 10 && AppState.si != 110 && AppState.si != 111 && AppState.si != 112 && AppState.si != 113 && AppState.si != 114 && AppState.si != 115 && AppState.si != 116 && AppState.si != 117 && AppState.si != 70 && AppState.si != 11 && AppState.si != 12 && AppState.si != 13 && AppState.si != 14 && AppState.si != 15 && AppState.si != 17 && AppState.si != 16 && AppState.si != 601 && AppState.si != 18)
		{
			text = LabelTexts.LabelKeys.ex;
		}
		switch (AppState.si)
		{
		case 130:
		case 131:
		case 132:
		case 133:
			text = LabelTexts.LabelKeys.ct;
			break;
		}
		// These si values end after the first line.
		if (AppState.si == 8 || AppState.si == 120 || AppState.si == 121 || AppState.si == 1205 || AppState.si == 125 || AppState.si == 70 || AppState.si == 9 || AppState.si == 25 || AppState.si == 45 || AppState.si == 20 || AppState.si == 21)
		{
			if (InputState.h & !AppState.dy & !silent)
			{
				jc();
			}
			return;
		}
		if (!silent & !measureOnly & !AppState.qs)
		{
			qi(AppState.oe.X + 8, AppState.oe.Y + 4 + AppState.oe.Height, text);
		}
		if (AppState.si == 40 && CacheReference.bv)
		{
			if (InputState.h & !AppState.dy & !silent)
			{
				jc();
			}
			return;
		}
		// si 130–133 end after the second line, which uses the ct text.
		if (AppState.si == 2014 || AppState.si == 504 || AppState.si == 410 || AppState.si == 1005 || AppState.si > 129 & AppState.si < 134)
		{
			if (InputState.h & !AppState.dy & !silent)
			{
				jc();
			}
			return;
		}
		AppState.oe.Y += app[TextHelper.s("W")].Height + gap;
		if (!ItemCatalog.t[AppState.si].g)
		{
			text = LabelTexts.LabelKeys.ey;
			if (AppState.si >= 570 & AppState.si <= 579)
			{
				text = LabelTexts.LabelKeys.fa;
			}
		}
		if (!silent & !measureOnly & !AppState.qs)
		{
			qi(AppState.oe.X + 8, AppState.oe.Y + 4 + AppState.oe.Height, text);
		}
		// si 40 and 2010–2015 end after the third line.
		if (AppState.si == 40 || AppState.si >= 2010 && AppState.si <= 2015)
		{
			if (InputState.h & !AppState.dy & !silent)
			{
				jc();
			}
			return;
		}
		AppState.oe.Y += app[TextHelper.s("W")].Height + gap;
		if (!ItemCatalog.t[AppState.si].g)
		{
			// ev is chosen only when the FAV option reads 0 and si lies in 0–7. Otherwise fb is
			// used.
			text = ((OptionStore.a(AppState.oj, "FAV", false) != 0 || AppState.si < 0 || AppState.si > 7) ? LabelTexts.LabelKeys.fb : LabelTexts.LabelKeys.ev);
		}
		if (!silent & !measureOnly & !AppState.qs)
		{
			qi(AppState.oe.X + 8, AppState.oe.Y + 4 + AppState.oe.Height, text);
		}
		if (AppState.si >= 2010 && AppState.si <= 2015)
		{
			if (InputState.h & !AppState.dy & !silent)
			{
				jc();
			}
			return;
		}
		if (!ItemCatalog.t[AppState.si].g)
		{
			text = LabelTexts.LabelKeys.en;
		}
		else
		{
			text = LabelTexts.LabelKeys.fd;
		}
		// The fourth line's text is picked first, but si 110–117 leave before it is used.
		if (AppState.si >= 110 && AppState.si <= 117)
		{
			if (InputState.h & !AppState.dy & !silent)
			{
				jc();
			}
			return;
		}
		// The fourth line needs one of these: kt clear, si in the listed set, or catalog flag a
		// set while bv is clear. The inner test then drops a further set of si values.
		if (!AppState.kt || AppState.si == 10 || AppState.si == 11 || AppState.si == 12 || AppState.si == 13 || AppState.si == 14 || AppState.si == 15 || AppState.si == 17 || AppState.si == 16 || AppState.si == 601 || AppState.si == 18 || AppState.si == 110 || AppState.si == 111 || AppState.si == 112 || AppState.si == 113 || AppState.si == 114 || AppState.si == 115 || AppState.si == 117 || AppState.si == 116 || ItemCatalog.t[AppState.si].a & !CacheReference.bv)
		{
			if (AppState.si != 8 && AppState.si != 120 && AppState.si != 1205 && AppState.si != 125 && AppState.si != 70 && AppState.si != 9 && AppState.si != 20 && AppState.si != 25 && AppState.si != 40 && AppState.si != 45)
			{
				AppState.oe.Y += app[TextHelper.s("W")].Height + gap;
				if (!silent & !measureOnly & !AppState.qs)
				{
					qi(AppState.oe.X + 8, AppState.oe.Y + 4 + AppState.oe.Height, text);
				}
			}
		}
		// This is the same closing step as at each early exit.
		if (InputState.h & !AppState.dy & !silent)
		{
			jc();
		}
	}
}
