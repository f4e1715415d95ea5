/*
 * Shows a log as a printable, paged document. The text comes either from a native linked list
 * reached through a DOC structure or from a text file. It is normalised into LogViewContent rows
 * and handed to a CollectionViewLink that builds the pages. One of the OnInit overloads must run
 * first: it picks the source mode and creates PrintLink, which LoadData dereferences. LoadData
 * builds the rows on a worker task, then assigns the view and starts page building. AbortLoading
 * and OnClosed stop page building before delegating.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Datatypes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using Binding = System.Windows.Data.Binding;
using Dock = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// One printable row: the text plus the font style and weight chosen for it; rows read from a
    /// file are always normal style and weight.
    /// </summary>
    public class LogViewContent
    {
        public string Line { get; set; }
        public FontStyle Style { get; set; }
        public FontWeight Weight { get; set; }
    }

    [IoCRegistration(typeof(ILogViewModel), IoCInstantiationType.Transient)]
    public class LogViewModel : DockingViewModel, ILogViewModel
    {
        /// <summary>
        /// Managed copy of the native structure; its lines and next pointers are still raw and are
        /// dereferenced in LoadData, so that memory must stay valid until loading finishes.
        /// </summary>
        private DOC document;
        /// <summary>
        /// Selects the row source in LoadData: true reads the native list, false reads file.
        /// </summary>
        private bool docMode = false;

        private string file = null;

        public bool ShowLoadingPanel { get => showLoadingPanel; set
            {
                showLoadingPanel = value;
                RaisePropertyChanged(() => ShowLoadingPanel);
            }
        }

        public CollectionViewLink PrintLink { get => printLink; set
            {
                printLink = value;
                RaisePropertyChanged(() => PrintLink);
            }
        }

        public int CurrentPage { get => currentPage; set
            {
                currentPage = value;
                RaisePropertyChanged(() => CurrentPage);
            }
        }

        /// <summary>
        /// Used only when reading a file; only the three-argument OnInit overload replaces this
        /// default.
        /// </summary>
        private Encoding encoding = Encodings.LocalEncoding;
        private CollectionViewLink printLink;
        private bool showLoadingPanel;
        private int currentPage;

        public LogViewModel() : base(Guid.NewGuid(), String.Empty, Dock.Client, Orientation.Horizontal)
        {
        }

        public void OnInit(IntPtr pDoc, string winTitle)
        {
            document = Marshal.PtrToStructure<DOC>(pDoc);
            docMode = true;
            OnInit(winTitle);
        }

        public void OnInit(string file, string winTitle)
        {
            this.file = file;
            docMode = false;
            OnInit(winTitle);
        }

        public void OnInit(string file, Encoding encoding, string winTitle)
        {
            this.file = file;
            this.encoding = encoding;
            docMode = false;
            OnInit(winTitle);
        }

        /// <summary>
        /// Shared tail of every public overload; a new link replaces any earlier one, and its saved
        /// page settings are applied before it is published through PrintLink.
        /// </summary>
        private void OnInit(string winTitle)
        {
            DisplayName = winTitle;
            var link = new CollectionViewLink()
            {
                DocumentName = DisplayName,
                DetailTemplate = ResourceHelper.GetResource<DataTemplate>("TextFileTemplateMono")
            };
            link.ApplySavedPageSettings();
            PrintLink = link;
        }

        public async Task LoadData()
        {
            // The helper supplies tks, whose token is passed to Task.Run; that token only prevents
            // a task that has not started yet, since the loops below never check it.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var source = new CollectionViewSource();

                var list = await Task.Run(() =>
                {
                    List<LogViewContent> lines = new List<LogViewContent>();
                    if (docMode)
                    {
                        // The walk is bounded by nlines, not by a null check: with nlines = 3 it
                        // reads the head at document.lines, then head.next, then that node's next.
                        if (document.nlines > 0)
                        {
                            LST_NODE node = Marshal.PtrToStructure<LST_NODE>(document.lines);
                            lines.Add(CreateLineContentFromNode(node));
                            for (int i = 1; i < document.nlines; i++)
                            {
                                node = Marshal.PtrToStructure<LST_NODE>(node.next);
                                lines.Add(CreateLineContentFromNode(node));
                            }

                        }
                    }
                    else
                    {
                        // A missing file yields an empty list and an empty document rather than an
                        // exception.
                        if (File.Exists(file))
                        {
                            foreach (var rawLine in File.ReadAllLines(file, encoding))
                            {
                                // Whitespace runs collapse to one space before INFO gets an extra
                                // space, e.g. "a\t\tINFO   b" becomes "a INFO b" and then "a INFO
                                // b".
                                string line = Regex.Replace(rawLine, @"\s+", " ");
                                line = line.Replace(" INFO ", " INFO  ");
                                lines.Add(new LogViewContent()
                                {
                                    Line = line,
                                    Style = FontStyles.Normal,
                                    Weight = FontWeights.Normal
                                });
                            }
                        }
                    }

                    return lines;
                }, tks.Token);
                // Runs after the worker finishes, so the link only ever sees the complete list.
                source.Source = list;
                var view = source.View;
                
                PrintLink.CollectionView = view;
                PrintLink.CreateDocument(true);
            });
        }

        /// <summary>
        /// Bricht das Laden des Models ab.
        /// </summary>
        public async Task AbortLoading()
        {
            // Page building is stopped before the helper aborts the load.
            PrintLink?.StopPageBuilding();

            await ILoadDataHelper.AbortLoading(this);
        }

        public override void OnClosed()
        {
            PrintLink?.StopPageBuilding();
            base.OnClosed();
        }

        /// <summary>
        /// An empty or null string (PtrToStringAnsi returns null for a zero pointer) gives an empty
        /// normal row. Otherwise the text is normalised as in file mode and its first character is
        /// a marker: 'F' makes the row bold, anything else leaves it normal, and Substring(1) drops
        /// the marker. Example: "F  Error" becomes "F Error", which gives a bold row " Error".
        /// </summary>
        private LogViewContent CreateLineContentFromNode(LST_NODE node)
        {
            var line = Marshal.PtrToStringAnsi(node.line);
            if (String.IsNullOrEmpty(line))
            {
                return new LogViewContent()
                {
                    Line = String.Empty,
                    Style = FontStyles.Normal,
                    Weight = FontWeights.Normal
                };
            }

            line = Regex.Replace(line, @"\s+", " ");
            line = line.Replace(" INFO ", " INFO  ");

            FontStyle style;
            FontWeight weight;
            switch (line[0])
            {
                case 'F':
                    style = FontStyles.Normal;
                    weight = FontWeights.Bold;
                    break;
                default:
                    style = FontStyles.Normal;
                    weight = FontWeights.Normal;
                    break;
            }

            return new LogViewContent()
            {
                Line = line.Substring(1),
                Style = style,
                Weight = weight
            };
        }

    }
}
