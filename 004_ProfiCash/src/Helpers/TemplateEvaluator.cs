/*
 * Instantiates the DataTemplates of a DevExpress print link ahead of time and collects each
 * template with its loaded content in a dictionary supplied by the caller. The public entry
 * dispatches on the link's runtime type to one overload per link kind. Every kind loads its report
 * and page header and footer templates, a simple link also loads its detail template with
 * first-row data, and a composite link recurses into its inner links. Each template gets an
 * anonymous data context with the data a print would supply plus a PageIndex.
 */
using DevExpress.Xpf.Printing;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace ProfiCash.Helpers
{
    public static class TemplateEvaluator
    {
        /// <summary>
        /// The dynamic cast makes overload resolution use the runtime type of link, so the
        /// SimpleLink, CompositeLink, PrintableControlLink or CollectionViewLink overload is
        /// chosen.
        /// </summary>
        public static void PreLoadTemplates(TemplatedLink link, ref Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates)
        {
            PreLoadTemplates((dynamic)link, ref evaluatedTemplates);
        }

        private static void PreLoadTemplates(CollectionViewLink link, ref Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Raises the link's non-public RaiseCreateDetail by reflection with row index 0, so
        /// eventArgs.Data holds the first detail row, then loads the detail template with that data
        /// as Detail.
        /// </summary>
        private static void PreLoadTemplates(SimpleLink link, ref Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates)
        {
            PreLoadCommonTemplates(link, ref evaluatedTemplates);

            CreateAreaEventArgs eventArgs = new CreateAreaEventArgs(0);
            var type = link.GetType();
            MethodInfo method = type.GetMethod("RaiseCreateDetail", BindingFlags.NonPublic | BindingFlags.Instance);
            method.Invoke(link, new object[] { eventArgs });

            PreLoadTemplates(link, link.DetailTemplate, new { Detail = eventArgs.Data, PageIndex = 1000f }, ref evaluatedTemplates);
        }

        private static void PreLoadTemplates(CompositeLink link, ref Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates)
        {
            PreLoadCommonTemplates(link, ref evaluatedTemplates);

            foreach (var innerLink in link.Links)
            {
                // Inner links are dispatched dynamically again, so nested composites are walked
                // recursively, all filling the same dictionary.
                PreLoadTemplates((dynamic)innerLink, ref evaluatedTemplates);
            }
        }

        private static void PreLoadTemplates(PrintableControlLink link, ref Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates)
        {
            PreLoadCommonTemplates(link, ref evaluatedTemplates);
        }

        private static void PreLoadCommonTemplates(TemplatedLink link, ref Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates)
        {
            PreLoadTemplates(link, link.ReportHeaderTemplate, new { Report = link.ReportHeaderData, PageIndex = 1000f }, ref evaluatedTemplates);
            PreLoadTemplates(link, link.ReportFooterTemplate, new { Report = link.ReportFooterData, PageIndex = 1000f }, ref evaluatedTemplates);
            PreLoadTemplates(link, link.PageHeaderTemplate, new { Page = link.PageHeaderData, PageIndex = 1000f }, ref evaluatedTemplates);
            PreLoadTemplates(link, link.PageFooterTemplate, new { Page = link.PageFooterData, PageIndex = 1000f }, ref evaluatedTemplates);
        }

        /// <summary>
        /// Null templates and templates already present are skipped; LoadContent creates a fresh
        /// element tree, which receives its data context before being stored under the template.
        /// </summary>
        private static void PreLoadTemplates(TemplatedLink link, DataTemplate template, object dataContext, ref Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates)
        {
            if (template != null && !evaluatedTemplates.ContainsKey(template))
            {
                var content = template.LoadContent() as FrameworkElement;
                content.DataContext = dataContext;
                // A template instance already in the dictionary, for example one shared by two
                // links of a composite link, is evaluated only once.
                evaluatedTemplates.Add(template, content);
            }
        }
    }
}
