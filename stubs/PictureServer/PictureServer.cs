// Stand-in for the picture server that feeds GameExtender.exe (003): no part of the project holds it.
// It listens on 127.0.0.1:<port>, reads "GET /getimage gxre<w>|<h>endre justi HTTP/1.0", and answers with the
// next picture of a folder scaled to w x h (PNG bytes, no header), then closes the connection. While the
// folder holds a file command.txt with show101 or hide101, it answers with that text instead.
// Start: mono PictureServer.exe <folder> [port]   (port 8383 when left out)
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace PictureServer {
    public class PictureServer {
        public TcpListener Listener;
        public string Folder;
        private int NextPicture;

        public static void Main(string[] args) {
            var server = new PictureServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8383);
            Console.WriteLine("Serving " + server.Folder + " on " + server.Listener.LocalEndpoint);
            server.Run();
        }

        public PictureServer(string folder, int port) {
            Folder = folder;
            Listener = new TcpListener(IPAddress.Loopback, port);
            Listener.Start();
        }

        /// <summary>Answers one connection after another until the listener is stopped.</summary>
        public void Run() {
            while (true) {
                Socket client;
                try {
                    client = Listener.AcceptSocket();
                } catch (Exception) {
                    return;
                }
                try {
                    Answer(client);
                } catch (Exception ex) {
                    Console.WriteLine(ex.Message);
                }
                client.Close();
            }
        }

        private void Answer(Socket client) {
            var request = new StringBuilder();
            var buffer = new byte[1024];
            int n;
            while (!request.ToString().Contains("\r\n\r\n") && (n = client.Receive(buffer)) > 0) {
                request.Append(Encoding.ASCII.GetString(buffer, 0, n));
            }
            Match size = Regex.Match(request.ToString(), @"gxre(\d+)\|(\d+)endre");
            if (!size.Success) {
                return;
            }
            string command = Path.Combine(Folder, "command.txt");
            if (File.Exists(command)) {
                client.Send(Encoding.ASCII.GetBytes(File.ReadAllText(command).Trim()));
                return;
            }
            string[] pictures = Directory.GetFiles(Folder)
                .Where(f => Regex.IsMatch(f, @"\.(png|jpe?g|bmp|gif)$", RegexOptions.IgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal).ToArray();
            if (pictures.Length == 0) {
                return;
            }
            string file = pictures[NextPicture++ % pictures.Length];
            using (var picture = Image.FromFile(file))
            using (var scaled = new Bitmap(int.Parse(size.Groups[1].Value), int.Parse(size.Groups[2].Value)))
            using (var stream = new MemoryStream()) {
                using (var g = Graphics.FromImage(scaled)) {
                    g.DrawImage(picture, 0, 0, scaled.Width, scaled.Height);
                }
                scaled.Save(stream, ImageFormat.Png);
                client.Send(stream.ToArray());
            }
            Console.WriteLine("Sent " + Path.GetFileName(file) + " at " + size.Groups[1].Value + "x" + size.Groups[2].Value);
        }
    }
}
