/*
 * Reads info.htm from the application's base directory and turns it into an IFileInfoHtm whose
 * UpdateList maps section ids to UpdateEntry objects with titles, problem lists and improvement
 * lists. Parsing is plain string scanning: getHtmlNodeFromFile pulls the next element from a
 * forward-only StreamReader, and getHtmlNode, getHtmlNodeAttribute and getHtmlNodeInnerHtml cut
 * pieces out of that element text. The four section readers share the reader held in the file
 * field. They must run in the order GetInfoHtm calls them, because each continues where the
 * previous one stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Models;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IFileInfoHtmService), IoCInstantiationType.PerDependency)]
    public class FileInfoHtmService : Service, IFileInfoHtmService
    {
        public IFileInfoHtm Infohtm { get; set; }

        string filename;
        StreamReader file;

        public FileInfoHtmService()
        {
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            filename = Path.Combine(baseDir, "info.htm");
            Infohtm = new FileInfoHtm();
        }

        public IFileInfoHtm GetInfoHtm()
        {
            // The list is replaced on every call, so a second call does not meet keys added by the
            // first; when the file is missing the result has an empty list.
            Infohtm.UpdateList = new Dictionary<string, IUpdateEntry>();
            if (File.Exists(filename))
            {
                file = new StreamReader(filename, Encoding.Default);

                // The order is fixed: the table of contents creates the entries that getUpdates
                // later fills by key, and the reader cannot go back.
                getInhaltsverzeichnis();
                getUpdates();
                getAbschnitt2();
                getAbschnitt3();

                file.Close();
            }

            return Infohtm;
        }

        /// <summary>
        /// Reads the first h5 and the first ul. Each li gives a key from its link target with the
        /// first character dropped, so &lt;li&gt;&lt;a href="#u1"&gt;Update 1&lt;/a&gt;&lt;/li&gt;
        /// becomes key "u1" with ContentText "Update 1". A repeated key makes Add throw.
        /// </summary>
        private void getInhaltsverzeichnis()
        {
            string node = getHtmlNodeFromFile("h5");
            string updateJahr = getHtmlNodeInnerHtml(node);
            string list = getHtmlNodeFromFile("ul");
            while ((node = getHtmlNode("li", ref list)) != null)
            {
                var ue = new UpdateEntry();
                string text = getHtmlNodeInnerHtml(node);
                string key = getHtmlNodeAttribute(text).Substring(1);
                ue.ContentText = getHtmlNodeInnerHtml(text);
                Infohtm.UpdateList.Add(key, ue);
            }
        }

        private void getUpdates()
        {
            string node = getHtmlNodeFromFile("h3");
            // Update divs are read only if the next h3 has the id Abschnitt_1. The loop stops at
            // the first div whose first attribute value is not "update"; that div is already
            // consumed, so getAbschnitt2 starts at the div after it.
            if ("Abschnitt_1".Equals(getHtmlNodeAttribute(node)))
            {
                string div;
                while ((div = getHtmlNodeFromFile("div")) != null)
                {
                    if ("update".Equals(getHtmlNodeAttribute(div)))
                    {
                        //h3 update
                        node = getHtmlNode("h3", ref div);
                        string key = getHtmlNodeAttribute(node);
                        // The h3 id must be a key added by getInhaltsverzeichnis, otherwise the
                        // dictionary indexer throws KeyNotFoundException.
                        Infohtm.UpdateList[key].TitleText = getHtmlNodeInnerHtml(node);
                        Infohtm.UpdateList[key].Problems = new List<string>();
                        Infohtm.UpdateList[key].Improvements = new List<string>();
                        //h4
                        string h4 = getHtmlNode("h4", ref div);
                        if (h4 != null)
                        {
                            string ul = getHtmlNode("ul", ref div);
                            getUpdateEntries(key, h4, ul, "Problem");
                            //h4
                            h4 = getHtmlNode("h4", ref div);
                            if (h4 != null)
                            {
                                ul = getHtmlNode("ul", ref div);
                                getUpdateEntries(key, h4, ul, "Problem");
                            }
                        }
                        Infohtm.UpdateList[key].ProblemsHasItems = (Infohtm.UpdateList[key].Problems?.Count > 0);
                        Infohtm.UpdateList[key].ImprovementsHasItems = (Infohtm.UpdateList[key].Improvements?.Count > 0);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Whether the h4 text contains matchcode decides the target: the text becomes
        /// ProblemsTitleText or ImprovementsTitleText, and each li of the list is added to the
        /// matching list. The Problems and Improvements lists must already exist.
        /// </summary>
        private void getUpdateEntries(string key, string h4node, string ulnode, string matchcode = "Problem")
        {
            string node;
            bool isProblem = true;
            string text = getHtmlNodeInnerHtml(h4node);
            isProblem = text.Contains(matchcode);
            if (isProblem)
            {
                Infohtm.UpdateList[key].ProblemsTitleText = text;
            }
            else
            {
                Infohtm.UpdateList[key].ImprovementsTitleText = text;
            }
            while ((node = getHtmlNode("li", ref ulnode)) != null)
            {
                // For example, <li><b>Fix</b> a<br>b</li> becomes "Fix a", a newline, then "b".
                string line = Regex.Replace(getHtmlNodeInnerHtml(node), "</?b>", "").Replace("<br>", "\n");
                if (isProblem)
                {
                    Infohtm.UpdateList[key].Problems.Add(line);
                }
                else
                {
                    Infohtm.UpdateList[key].Improvements.Add(line);
                }
            }
        }


        /// <summary>
        /// The Abschnitt_2 entry with its fixed ContentText is added even if the next div's h3 has
        /// another id; in that case it gets no title and no lists. Two h4/ul pairs are expected,
        /// and an h4 containing "Neuerungen" sends its list to Problems, any other h4 to
        /// Improvements.
        /// </summary>
        private void getAbschnitt2()
        {
            string key = "Abschnitt_2";
            string title = "Neuerungen Profi cash 12";
            var abschnitt2 = new UpdateEntry();
            abschnitt2.ContentText = title;
            Infohtm.UpdateList.Add(key, abschnitt2);

            string div = getHtmlNodeFromFile("div");
            string h3 = getHtmlNode("h3", ref div);
            if (key.Equals(getHtmlNodeAttribute(h3)))
            {
                Infohtm.UpdateList[key].TitleText = title + " gegenüber Profi cash 11";
                Infohtm.UpdateList[key].Problems = new List<string>();
                Infohtm.UpdateList[key].Improvements = new List<string>();

                string h4 = getHtmlNode("h4", ref div);
                string ul = getHtmlNode("ul", ref div);
                getUpdateEntries(key, h4, ul, "Neuerungen");
                //h4
                h4 = getHtmlNode("h4", ref div);
                ul = getHtmlNode("ul", ref div);
                getUpdateEntries(key, h4, ul, "Neuerungen");

                Infohtm.UpdateList[key].ProblemsHasItems = (Infohtm.UpdateList[key].Problems?.Count > 0);
                Infohtm.UpdateList[key].ImprovementsHasItems = (Infohtm.UpdateList[key].Improvements?.Count > 0);
            }
        }

        private void getAbschnitt3()
        {
            string key = "Abschnitt_3";
            string title = "Systemvoraussetzungen";
            var abschnitt3 = new UpdateEntry();
            abschnitt3.ContentText = title;
            Infohtm.UpdateList.Add(key, abschnitt3);

            string div = getHtmlNodeFromFile("div");
            string h3 = getHtmlNode("h3", ref div);
            if (key.Equals(getHtmlNodeAttribute(h3)))
            {
                Infohtm.UpdateList[key].TitleText = title;
                Infohtm.UpdateList[key].Problems = new List<string>();
                Infohtm.UpdateList[key].Improvements = new List<string>();

                // This section has no h4. The empty "<h4></h4>" yields an empty title that does
                // not contain "Problem", so ImprovementsTitleText becomes "" and every li goes to
                // Improvements.
                string h4 = "<h4></h4>";
                string ul = getHtmlNode("ul", ref div);
                getUpdateEntries(key, h4, ul, "Problem");

                Infohtm.UpdateList[key].ProblemsHasItems = (Infohtm.UpdateList[key].Problems?.Count > 0);
                Infohtm.UpdateList[key].ImprovementsHasItems = (Infohtm.UpdateList[key].Improvements?.Count > 0);
            }
        }


        /// <summary>
        /// Reads lines until one contains "&lt;tag" and returns null at the end of the file. From
        /// the open tag on, further lines are trimmed and appended without a separator until a line
        /// contains the closing tag. The result is cut right after the first closing tag. Text
        /// after it on that line is lost, since the next call starts with an empty line and reads
        /// on.
        /// </summary>
        private string getHtmlNodeFromFile(string tag)
        {
            string opentag = "<" + tag;
            string closetag = "</" + tag + ">";
            string node = "";
            int pos = 0;
            string line = "";
            while ((pos = line.IndexOf(opentag)) < 0)
            {
                line = file.ReadLine();
                if (line == null)
                    return null;
            }
            node = line.Substring(pos).TrimEnd('\r', '\n').Trim();
            while ((pos = line.IndexOf(closetag)) < 0)
            {
                line = file.ReadLine();
                node += line.TrimEnd('\r', '\n').Trim();
            }
            pos = node.IndexOf(closetag);
            node = node.Substring(0, pos + closetag.Length);

            return node;
        }

        /// <summary>
        /// Cuts the first "&lt;tag" element out of text and sets text to what follows it, so
        /// repeated calls walk sibling elements; null when no open tag is left. The first closing
        /// tag in text ends the element.
        /// </summary>
        private string getHtmlNode(string tag, ref string text)
        {
            string opentag = "<" + tag;
            string closetag = "</" + tag + ">";
            int pos = text.IndexOf(opentag);
            if (pos < 0)
                return null;
            int end = text.IndexOf(closetag) + closetag.Length;
            string node = text.Substring(pos, end - pos);
            text = text.Substring(end);
            return node;
        }

        /// <summary>
        /// Splits on '&lt;', '&gt;' and '"' and returns the second piece. For &lt;h3
        /// id="Abschnitt_1"&gt;Text&lt;/h3&gt; that is Abschnitt_1, the first quoted attribute
        /// value; for a node without attributes it is the inner text.
        /// </summary>
        private string getHtmlNodeAttribute(string node)
        {
            char[] s = new char[] { '<', '>', '"' };
            return node.Split(s, StringSplitOptions.RemoveEmptyEntries)[1];
        }

        /// <summary>
        /// The tag name is the first token before a space or '&gt;'. The content runs from the
        /// first '&gt;' to the first matching closing tag, so &lt;h3 id="u1"&gt;Update 1&lt;/h3&gt;
        /// gives "Update 1" and "&lt;h4&gt;&lt;/h4&gt;" gives "".
        /// </summary>
        private string getHtmlNodeInnerHtml(string node)
        {
            char[] s = new char[] { '<', '>', ' ' };
            string tag = node.Split(s, StringSplitOptions.RemoveEmptyEntries)[0];
            int begin = node.IndexOf(">") + 1;
            int end = node.IndexOf("</" + tag + ">");
            return node.Substring(begin, end - begin);
        }
    }
}
