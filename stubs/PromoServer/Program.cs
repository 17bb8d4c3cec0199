/*
 * Stand-in for the promo server: answers the cross-links, banner and push campaign pages with XML
 * from data.xml (the asking bundle's own app left out of the cross-links, image URLs made absolute
 * on this server's address), serves a blank PNG for each image, and logs each report it receives.
 * Start: dotnet run --project stubs/PromoServer -- --port 8085
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace PromoServer
{
    public static class Program
    {
        static XmlDocument data;
        static string baseUrl;
        static HashSet<string> imagePaths = new HashSet<string>();
        static byte[] png;

        public static void Main(string[] args)
        {
            int port = 8085;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
            baseUrl = "http://127.0.0.1:" + port + "/";

            data = new XmlDocument();
            data.XmlResolver = null;
            data.Load(Path.Combine(AppContext.BaseDirectory, "data.xml"));
            foreach (XmlNode node in data.GetElementsByTagName("ImageURL"))
                imagePaths.Add(node.InnerText);
            png = PlaceholderPng.Create(64, 64);

            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Console.WriteLine("Promo server listening on " + baseUrl);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context.Request, context.Response);
                    context.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception: " + ex.Message);
                    context.Response.Abort();
                }
            }
        }

        static void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            Console.WriteLine(request.HttpMethod + " " + request.RawUrl);
            string path = request.Url.AbsolutePath.TrimStart('/');
            string bundleName = request.QueryString["bundlename"];
            if (path == "CrossPromotionXMLOut.php")
                SendXml(response, Section("CrossLinks", bundleName));
            else if (path == "BannerXMLOut.php")
                SendXml(response, Section("Banners", null));
            else if (path == "PushCampaignXMLOut.php")
                SendXml(response, Section("PushCampaigns", null));
            else if (path == "ReportReceiver.php")
            {
                var line = new StringBuilder("Report:");
                foreach (string key in request.QueryString.AllKeys)
                    line.Append(" " + key + "=" + request.QueryString[key]);
                Console.WriteLine(line.ToString());
                Send(response, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("OK"));
            }
            else if (imagePaths.Contains(path))
                Send(response, "image/png", png);
            else
            {
                response.StatusCode = 404;
                Send(response, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not found"));
            }
        }

        // A copy of one section of data.xml under an XML declaration; items whose BundleName is
        // leftOut are dropped, and each ImageURL is made absolute on this server's address.
        static XmlDocument Section(string name, string leftOut)
        {
            var result = new XmlDocument();
            result.AppendChild(result.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlNode root = result.AppendChild(result.CreateElement(name));
            foreach (XmlNode item in data.DocumentElement[name].ChildNodes)
            {
                if (item.NodeType != XmlNodeType.Element)
                    continue;
                XmlElement bundle = item["BundleName"];
                if (leftOut != null && bundle != null && bundle.InnerText == leftOut)
                    continue;
                XmlNode copy = root.AppendChild(result.ImportNode(item, true));
                XmlElement image = copy["ImageURL"];
                if (image != null)
                    image.InnerText = new Uri(new Uri(baseUrl), image.InnerText).ToString();
            }
            return result;
        }

        static void SendXml(HttpListenerResponse response, XmlDocument document)
        {
            var settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = false;
            using (var body = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(body, settings))
                    document.Save(writer);
                Send(response, "text/xml; charset=utf-8", body.ToArray());
            }
        }

        static void Send(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
