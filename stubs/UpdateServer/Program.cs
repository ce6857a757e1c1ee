// Stands in for the launcher's update server: it publishes a game folder and the versions the launcher compares.
// Usage: UpdateServer.exe <prefix, such as http://localhost:8080/> <game folder> <launcher version>
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace UpdateServer
{
    class Program
    {
        static void Main(string[] args)
        {
            byte[] archive = BuildArchive(args[1]);
            string versionXml = new XElement("Main",
                new XElement("version", File.ReadAllText(Path.Combine(args[1], "Version.txt"))),
                new XElement("version_L", args[2]),
                new XElement("Bytesq", archive.Length)).ToString();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Update server on " + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Answer(context, versionXml, archive));
            }
        }

        static void Answer(HttpListenerContext context, string versionXml, byte[] archive)
        {
            byte[] body = new byte[0];
            switch (context.Request.Url.AbsolutePath)
            {
                case "/":
                    break;
                case "/AB_U_L/main/Assets/versionServer.xml":
                    body = Encoding.UTF8.GetBytes(versionXml);
                    break;
                case "/AB_U_G/archive/refs/heads/main.zip":
                    body = archive;
                    break;
                default:
                    context.Response.StatusCode = 404;
                    break;
            }
            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Response.StatusCode);
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        // An outer zip with the one entry AB_U_G-main/TestNetWork_2.zip, a zip of the game's files under TestNetWork_2/
        static byte[] BuildArchive(string gameFolder)
        {
            string root = Path.GetFullPath(gameFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            MemoryStream game = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(game, ZipArchiveMode.Create, true))
            {
                foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                {
                    zip.CreateEntryFromFile(file, "TestNetWork_2/" + file.Substring(root.Length).Replace('\\', '/'));
                }
            }
            MemoryStream outer = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(outer, ZipArchiveMode.Create, true))
            using (Stream entry = zip.CreateEntry("AB_U_G-main/TestNetWork_2.zip").Open())
            {
                game.WriteTo(entry);
            }
            return outer.ToArray();
        }
    }
}
