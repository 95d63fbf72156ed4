// Stand-in for the radar image server, which can't be had. GET /{type}/{index}.png, for an index
// from -6 to 6, answers a PNG frame drawn for that request; anything else answers 404.
// Usage: mono ImageServer.exe [port]   (port 8080 when none is given)
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace ImageServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            var port = args.Length > 0 ? args[0] : "8080";
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("Image server listening on port " + port);
            while (true)
            {
                var context = listener.GetContext();
                var match = Regex.Match(context.Request.Url.AbsolutePath, @"^/(\w+)/(-?\d)\.png$");
                var index = match.Success ? int.Parse(match.Groups[2].Value) : 0;
                if (match.Success && index >= -6 && index <= 6)
                {
                    var png = DrawFrame(match.Groups[1].Value, index);
                    context.Response.ContentType = "image/png";
                    context.Response.OutputStream.Write(png, 0, png.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        /// <summary>
        /// A 468 x 450 frame (the picture box on a 480 x 640 screen) with the type and index
        /// written on it and a dot that moves with the index.
        /// </summary>
        static byte[] DrawFrame(string type, int index)
        {
            using (var bitmap = new Bitmap(468, 450))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 20F))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.FromArgb(20, 40, 60));
                graphics.DrawString(type + " " + index, font, Brushes.White, 10, 10);
                graphics.FillEllipse(Brushes.LimeGreen, 214 + index * 30, 205, 40, 40);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
