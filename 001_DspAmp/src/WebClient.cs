/*
 * The maker's web site: help, tutorial, manual, registration and download pages open in the
 * browser, and the update check reads the latest versions from versions.xml. All addresses hang
 * off one base address, the "WebAddress" setting of the program's configuration file
 * (DspAmp.exe.config). Every call returns 0 on success and non-zero when the site can't be reached;
 * the update checks return 1 when a newer version exists, 0 when not and -1 on error.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;

namespace DspAmp
{
    public static class WebClient
    {
        private const int TIMEOUT = 5000;

        public static string BaseAddress = ConfigurationManager.AppSettings["WebAddress"];

        public static int OpenHelp(string id, string lang, string code)
        {
            return Open("help.html?id=" + id + "&lang=" + lang + "&topic=" + code);
        }

        public static int OpenTutorial(string id)
        {
            return Open("tutorials.html?id=" + id);
        }

        public static int OpenManual(string id, string lang)
        {
            return Open("manual.html?id=" + id + "&lang=" + lang);
        }

        public static int RegisterProduct(string id, string deviceSn)
        {
            return Open("register.html?id=" + id + "&sn=" + Uri.EscapeDataString(deviceSn));
        }

        /// <summary>
        /// Compares the versions given with the latest ones the site lists for the product id (the
        /// entry without id when none matches). An empty firmware version is not compared.
        /// </summary>
        public static int AutoCheckUpdate(string id, string appVersion, string fwVersion)
        {
            try
            {
                XmlDocument versions = new XmlDocument();
                versions.LoadXml(Get(new Uri(new Uri(BaseAddress), "versions.xml")));
                XmlNode product = versions.DocumentElement.SelectSingleNode("product[@id='" + id + "']")
                    ?? versions.DocumentElement.SelectSingleNode("product[not(@id)]");
                if (Newer(product.Attributes["software"].Value, appVersion)
                    || (fwVersion != string.Empty && Newer(product.Attributes["firmware"].Value, fwVersion)))
                    return 1;
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// The full check: when a newer version exists, its download page opens.
        /// </summary>
        public static int CheckUpdate(string id, string appVersion, string fwVersion)
        {
            int result = AutoCheckUpdate(id, appVersion, fwVersion);
            if (result == 1 && Open("download.html?id=" + id + "&app=" + appVersion + "&fw=" + fwVersion) != 0)
                return -1;
            return result;
        }

        private static bool Newer(string latest, string current)
        {
            return new Version(latest) > new Version(current);
        }

        /// <summary>
        /// Opens the page in the browser once the site has answered for it.
        /// </summary>
        private static int Open(string page)
        {
            try
            {
                Uri uri = new Uri(new Uri(BaseAddress), page);
                Get(uri);
                Process.Start(uri.AbsoluteUri);
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        private static string Get(Uri uri)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Timeout = TIMEOUT;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
    }
}
