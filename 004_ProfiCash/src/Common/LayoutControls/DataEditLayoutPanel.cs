/*
 * Lays out child controls as a form, in rows from top to bottom. GetControlPairs groups the
 * children into rows: either a label with its partner, filling the left and right columns, or a
 * single child whose column alignment from DataEditLayoutControl decides where it goes.
 * MeasureOverride and ArrangeOverride each rebuild the rows and walk them twice. The first walk
 * finds the widest control in each column, and the second sizes or places each control, with the
 * right column starting after the left column plus ChildDistance. ArrangeOverride reads the
 * DesiredSize values left by the latest measure pass, so it relies on WPF running measure before
 * arrange.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ProfiCash.Common.LayoutControls
{
    /// <summary>
    /// Defines the individual control pairing.
    /// </summary>
    internal class ControlPair
    {
        /// <summary>
        /// Defines the left most control.
        /// </summary>
        public UIElement LeftControl
        {
            get;
            set;
        }

        /// <summary>
        /// Defines the right most control.
        /// </summary>
        public UIElement RightControl
        {
            // Null when IsSingle is true. GetControlPairs sets the two together, and every layout
            // loop checks IsSingle before reading this.
            get;
            set;
        }

        /// <summary>
        /// Set to True if the pair is actually a single control in a single row.
        /// </summary>
        public bool IsSingle
        {
            get;
            set;
        }
    }
 
    /// <summary>
    /// Defines a panel that allows for the correct display of data controls within the application by
    /// allowing for a tidy left-hand aligned label column, a column for data controls that may need to
    /// be stretched across the panel, as well as right aligned controls.
    /// </summary>
    public class DataEditLayoutPanel : Panel
    {
        #region Attached Behaviours
        /// <summary>
        /// Defines the padding used around the panel control.
        /// </summary>
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register("Padding", typeof(Thickness), typeof(DataEditLayoutPanel), new UIPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Defines the padding used around the panel control.
        /// </summary>
        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// Defines the amount of spacing used between child elements.
        /// </summary>
        public static readonly DependencyProperty ChildDistanceProperty = DependencyProperty.Register("ChildDistance", typeof(double), typeof(DataEditLayoutPanel), new UIPropertyMetadata(0d)); 

        /// <summary>
        /// Defines the amount of spacing used between child elements.
        /// </summary>
        public double ChildDistance
        {
            get { return (double)GetValue(ChildDistanceProperty); }
            set { SetValue(ChildDistanceProperty, value); }
        }   
        #endregion

        /// <summary>
        /// Constructor. Aligns the panel to the top left of its container.
        /// </summary>
        public DataEditLayoutPanel()
        {
            // These are local values, so alignment set on the panel in markup replaces them. With
            // Left and Top the panel keeps its measured size instead of stretching to fill its
            // container.
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Sets all children controls to a percentage of the available space to show.
        /// </summary>
        /// <param name="availableSize">
        /// Indicates the available size of the control.
        /// </param>
        /// <returns>
        /// A percentage of the available size of the control.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // The unprefixed widths hold the widest desired width per column from the first pass.
            // The measured* values hold the results of the second pass, which measures each
            // control within those column widths.
            double width = 0;
            double height = 0;
            double leftColumnWidth = 0;
            double rightColumnWidth = 0;
            double measuredLeftColumnWidth = 0;
            double measuredRightColumnWidth = 0;
            double measuredLeftColumnHeight = 0;
            double measuredRightColumnHeight = 0;
            double dividerColumnWidth = 0; 
            double measuredDividerColumnWidth = 0;
            double singleStretchColumnWidth = 0;
            double measuredSingleStretchColumnWidth = 0;

            // The pairs are rebuilt from Children on every call, so adding, removing or reordering
            // children changes the rows on the next layout pass.
            var pairedControls = GetControlPairs();

            // Prepare controls to be measured.
            var measuredAvailableSize = new Size(
                    Math.Max(availableSize.Width - Padding.Left - Padding.Right, 0), 
                    Math.Max(availableSize.Height - Padding.Top - Padding.Bottom, 0));

            // Measure all controls.
            foreach (ControlPair controlPair in pairedControls)
            {
                // A single row is handled by its alignment. DualStandard, a label with no partner,
                // joins the left column like SingleLeft; SingleRight joins the right column; the
                // two stretch kinds keep their own widths.
                if (controlPair.IsSingle)
                {
                    ColumnAlignment columnAlignment = DataEditLayoutControl.GetColumnAlignment(controlPair.LeftControl);

                    switch (columnAlignment)
                    {
                        case ColumnAlignment.DualStandard:
                        case ColumnAlignment.SingleLeft:
                            controlPair.LeftControl.Measure(measuredAvailableSize);
                            leftColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, leftColumnWidth);
                            break;
                        case ColumnAlignment.SingleRight:
                            controlPair.LeftControl.Measure(measuredAvailableSize);
                            rightColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, rightColumnWidth);
                            break;
                        case ColumnAlignment.SingleStretch:
                            controlPair.LeftControl.Measure(measuredAvailableSize);
                            singleStretchColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, singleStretchColumnWidth);
                            break;
                        case ColumnAlignment.DividerStretch:
                            // A divider is measured against the width with the padding added back,
                            // because ArrangeOverride places it at x = 0 across the full width.
                            // The padding is then taken off again so later children keep the
                            // padded limit. For example, 300 available with padding 10 and 10
                            // gives 280, the divider is measured at 300, and the limit returns to
                            // 280.
                            measuredAvailableSize.Width = measuredAvailableSize.Width + (Padding.Left + Padding.Right);
                            controlPair.LeftControl.Measure(measuredAvailableSize);

                            dividerColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, dividerColumnWidth);
                            measuredAvailableSize.Width = measuredAvailableSize.Width - (Padding.Left + Padding.Right);
                            break;
                    }

                    continue;
                } 

                // In a pair, both controls are measured against the whole padded width, so each
                // column width reflects the control's own preferred width before any column limit
                // applies.
                controlPair.LeftControl.Measure(measuredAvailableSize);
                leftColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, leftColumnWidth);

                controlPair.RightControl.Measure(measuredAvailableSize);
                rightColumnWidth = Math.Max(controlPair.RightControl.DesiredSize.Width, rightColumnWidth);

                Label controlAsLabel = controlPair.LeftControl as Label;

                // A Label on the left of a pair with no Target gets one bound to its partner, so
                // its access key moves focus to that control. An existing Target is left
                // unchanged. Because this runs inside measure, it takes effect on the first
                // layout.
                if ((controlAsLabel != null) && (controlAsLabel.Target == null))
                {
                    // A Binding with a Source and no Path yields the source object itself, here
                    // the partner control.
                    Binding desiredTarget = new Binding();
                    desiredTarget.Source = controlPair.RightControl;
                    controlAsLabel.SetBinding(Label.TargetProperty, desiredTarget);
                }
            }

            // In the second pass, each control is measured within its column's widest width and
            // the height still left, so a control is held to its column. The height starts from
            // the unpadded availableSize.Height.
            var measuredLeftColumnSize = new Size(leftColumnWidth, availableSize.Height);
            var measuredRightColumnSize = new Size(rightColumnWidth, availableSize.Height);
            var measuredDividerSize = new Size(dividerColumnWidth, availableSize.Height);
            var measuredSingleStretchSize = new Size(singleStretchColumnWidth, availableSize.Height);

            // Measure all controls within their columns; where the paired controls belong on different rows.
            foreach (ControlPair controlPair in pairedControls)
            {
                if (controlPair.IsSingle)
                {
                    ColumnAlignment columnAlignment = DataEditLayoutControl.GetColumnAlignment(controlPair.LeftControl);

                    switch (columnAlignment)
                    {
                        case ColumnAlignment.DualStandard:
                        case ColumnAlignment.SingleLeft:
                            controlPair.LeftControl.Measure(measuredLeftColumnSize);

                            // Each assignment keeps the larger of this control's width and the
                            // first-pass column width, so the result never falls below the
                            // first-pass width.
                            measuredLeftColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, leftColumnWidth);
                            // A single row spans both columns, so both running heights grow by its
                            // height plus ChildDistance and the two columns stay level.
                            measuredLeftColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            measuredRightColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            // The remaining height is the available height minus what the rows
                            // have used, clamped at 0. For example, 100 available with a 20-high
                            // row and a distance of 5 leaves 75.
                            measuredLeftColumnSize.Height = Math.Max(availableSize.Height - measuredLeftColumnHeight, 0);
                            measuredRightColumnSize.Height = Math.Max(availableSize.Height - measuredRightColumnHeight, 0);
                            break;
                        case ColumnAlignment.SingleRight:
                            controlPair.LeftControl.Measure(measuredRightColumnSize);

                            measuredRightColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, rightColumnWidth);
                            measuredLeftColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            measuredRightColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            measuredLeftColumnSize.Height = Math.Max(availableSize.Height - measuredLeftColumnHeight, 0);
                            measuredRightColumnSize.Height = Math.Max(availableSize.Height - measuredRightColumnHeight, 0);
                            break;
                        case ColumnAlignment.SingleStretch:
                            controlPair.LeftControl.Measure(measuredSingleStretchSize);

                            measuredSingleStretchColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, singleStretchColumnWidth);
                            measuredLeftColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            measuredRightColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            measuredLeftColumnSize.Height = Math.Max(availableSize.Height - measuredLeftColumnHeight, 0);
                            measuredRightColumnSize.Height = Math.Max(availableSize.Height - measuredRightColumnHeight, 0);
                            break;
                        case ColumnAlignment.DividerStretch:
                            controlPair.LeftControl.Measure(measuredDividerSize);

                            measuredDividerColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, dividerColumnWidth);
                            // A divider row adds its height to the left column only. The right
                            // column's running height and remaining size stay as they were.
                            measuredLeftColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            measuredLeftColumnSize.Height = Math.Max(availableSize.Height - measuredLeftColumnHeight, 0);
                            break;
                    }

                    continue;
                }

                // In a pair, both columns grow by the taller of the two controls, as the row
                // advances in ArrangeOverride.
                controlPair.LeftControl.Measure(measuredLeftColumnSize);
                
                measuredLeftColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, leftColumnWidth);

                controlPair.RightControl.Measure(measuredRightColumnSize);

                measuredRightColumnWidth = Math.Max(controlPair.RightControl.DesiredSize.Width, rightColumnWidth);
                measuredLeftColumnHeight += Math.Max(controlPair.LeftControl.DesiredSize.Height, controlPair.RightControl.DesiredSize.Height) + ChildDistance;
                measuredRightColumnHeight += Math.Max(controlPair.LeftControl.DesiredSize.Height, controlPair.RightControl.DesiredSize.Height) + ChildDistance;
                measuredLeftColumnSize.Height = Math.Max(availableSize.Height - measuredLeftColumnHeight, 0);
                measuredRightColumnSize.Height = Math.Max(availableSize.Height - measuredRightColumnHeight, 0);
            }

            // The width is the wider of the stretch column and the two columns plus the gap
            // between them, then horizontal padding is added. For example, left 100, right 200,
            // ChildDistance 5, stretch 250 and padding 10 each side give max(250, 305) + 20 = 325.
            // The divider width is not part of it.
            width = Math.Max(measuredSingleStretchColumnWidth, measuredLeftColumnWidth + measuredRightColumnWidth + ChildDistance) + Padding.Left + Padding.Right;
            // Each row added a trailing ChildDistance, so one is taken off. For example, rows of
            // 20 and 30 with a distance of 5 give 25 + 35 − 5 = 55, plus vertical padding.
            height += Math.Max(measuredLeftColumnHeight, measuredRightColumnHeight) - ChildDistance + Padding.Top + Padding.Bottom;

            // With no children the height works out to the padding minus ChildDistance, which can
            // be negative, hence the clamp at 0.
            return new Size(Math.Max(width, 0), Math.Max(height, 0));
        }

        /// <summary>
        /// Arranges all children controls into the correct size, position and alignment.
        /// </summary>
        /// <param name="finalSize">
        /// Defines the available size.
        /// </param>
        /// <returns>
        /// The amount of space that the child controls have actually used to show themselves.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Controls are placed from the padded top-left corner, and currentTop is the y
            // position of the next row.
            double currentLeft = Padding.Left;
            double currentTop = Padding.Top;
            double width = 0;
            double height = 0;
            double leftColumnHeight = 0;
            double rightColumnHeight = 0;
            double leftColumnWidth = 0;
            double rightColumnWidth = 0;
            double dividerColumnWidth = 0;
            double singleStretchWidth = 0;
            double usedLeftColumnWidth = 0;
            double usedRightColumnWidth = 0;

            var pairedControls = GetControlPairs();

            // Measure the largest size for the left and right controls.
            foreach (ControlPair controlPair in pairedControls)
            {
                // The column widths are taken again from the DesiredSize values of the latest
                // measure rather than by measuring again. They match the measure pass only if the
                // children are unchanged since then.
                if (controlPair.IsSingle)
                {
                    ColumnAlignment columnAlignment = DataEditLayoutControl.GetColumnAlignment(controlPair.LeftControl);

                    switch (columnAlignment)
                    {
                        case ColumnAlignment.DualStandard:
                        case ColumnAlignment.SingleLeft:
                            leftColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, leftColumnWidth);
                            break;
                        case ColumnAlignment.SingleRight:
                            rightColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, rightColumnWidth);
                            break;
                        case ColumnAlignment.SingleStretch:
                            // SingleStretch and DividerStretch rows both add to
                            // dividerColumnWidth, which later sets the stretch width in the
                            // returned size.
                            dividerColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, dividerColumnWidth);
                            break;
                        case ColumnAlignment.DividerStretch:
                            dividerColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, dividerColumnWidth);
                            break;
                    }

                    continue;
                }

                leftColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, leftColumnWidth);
                rightColumnWidth = Math.Max(controlPair.RightControl.DesiredSize.Width, rightColumnWidth);
            }

            // Arrange all controls; where the paired controls belong on different rows.
            foreach (ControlPair controlPair in pairedControls)
            {
                if (controlPair.IsSingle)
                {
                    ColumnAlignment columnAlignment = DataEditLayoutControl.GetColumnAlignment(controlPair.LeftControl);

                    switch (columnAlignment)
                    {
                        case ColumnAlignment.DualStandard:
                        case ColumnAlignment.SingleLeft:
                            // Each control is arranged at its own DesiredSize, not stretched to
                            // the column width.
                            controlPair.LeftControl.Arrange(new Rect(currentLeft, currentTop, controlPair.LeftControl.DesiredSize.Width, controlPair.LeftControl.DesiredSize.Height));
                            usedLeftColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, leftColumnWidth);
                            leftColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            rightColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;

                            // currentTop moves only for rows with a positive height, so a
                            // zero-height child, such as a collapsed one, leaves no gap. The
                            // column height totals still add ChildDistance for it.
                            if (controlPair.LeftControl.DesiredSize.Height > 0.0)
                                currentTop += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            break;
                        case ColumnAlignment.SingleRight:
                            // A right-aligned single sits where the right column of a pair would
                            // start.
                            controlPair.LeftControl.Arrange(new Rect(currentLeft + leftColumnWidth + ChildDistance, currentTop, controlPair.LeftControl.DesiredSize.Width, controlPair.LeftControl.DesiredSize.Height));
                            usedRightColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, rightColumnWidth);
                            leftColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            rightColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;

                            if (controlPair.LeftControl.DesiredSize.Height > 0.0)
                                currentTop += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            break;
                        case ColumnAlignment.SingleStretch:
                            controlPair.LeftControl.Arrange(new Rect(currentLeft, currentTop, controlPair.LeftControl.DesiredSize.Width, controlPair.LeftControl.DesiredSize.Height));
                            singleStretchWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, dividerColumnWidth);
                            leftColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            rightColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;

                            if(controlPair.LeftControl.DesiredSize.Height > 0.0)
                                currentTop += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            break;
                        case ColumnAlignment.DividerStretch:
                            currentLeft = 0;
                            // The divider starts at x = 0, ignoring Padding.Left, and gets the
                            // full finalSize.Width. currentLeft is restored to Padding.Left for
                            // the rows after it.
                            controlPair.LeftControl.Arrange(new Rect(currentLeft, currentTop, finalSize.Width, controlPair.LeftControl.DesiredSize.Height));

                            dividerColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, dividerColumnWidth);

                            // As in measure, only the left column's height counts a divider row.
                            leftColumnHeight += controlPair.LeftControl.DesiredSize.Height + ChildDistance;

                            currentLeft = Padding.Left;

                            if (controlPair.LeftControl.DesiredSize.Height > 0.0)
                                currentTop += controlPair.LeftControl.DesiredSize.Height + ChildDistance;
                            break;
                    }

                    continue;
                }

                controlPair.LeftControl.Arrange(new Rect(currentLeft, currentTop, controlPair.LeftControl.DesiredSize.Width, controlPair.LeftControl.DesiredSize.Height));
                usedLeftColumnWidth = Math.Max(controlPair.LeftControl.DesiredSize.Width, leftColumnWidth);
                // A pair row is as tall as its taller control, and both column totals grow by that
                // height plus ChildDistance.
                leftColumnHeight += Math.Max(controlPair.LeftControl.DesiredSize.Height, controlPair.RightControl.DesiredSize.Height) + ChildDistance;

                // The right control shares the row's top and starts after the widest left control
                // and the gap. For example, padding 10, left width 100 and distance 5 give x =
                // 115.
                controlPair.RightControl.Arrange(new Rect(currentLeft + leftColumnWidth + ChildDistance, currentTop, controlPair.RightControl.DesiredSize.Width, controlPair.RightControl.DesiredSize.Height));

                usedRightColumnWidth = Math.Max(controlPair.RightControl.DesiredSize.Width, rightColumnWidth);
                rightColumnHeight += Math.Max(controlPair.LeftControl.DesiredSize.Height, controlPair.RightControl.DesiredSize.Height) + ChildDistance;

                // The same zero-height rule applies as for single rows: a pair whose two controls
                // both have zero height leaves currentTop unchanged.
                if(Math.Max(controlPair.LeftControl.DesiredSize.Height, controlPair.RightControl.DesiredSize.Height) > 0.0)
                    currentTop += Math.Max(controlPair.LeftControl.DesiredSize.Height, controlPair.RightControl.DesiredSize.Height) + ChildDistance;
            }

            // Built like MeasureOverride's result, except that singleStretchWidth here comes from
            // dividerColumnWidth, which holds both SingleStretch and DividerStretch widths. WPF
            // uses the returned size as the panel's render size.
            width = Math.Max(singleStretchWidth, usedLeftColumnWidth + usedRightColumnWidth + ChildDistance) + Padding.Left + Padding.Right;
            height = Math.Max(leftColumnHeight, rightColumnHeight) - ChildDistance + Padding.Top + Padding.Bottom;

            return new Size(Math.Max(width, 0), Math.Max(height, 0));
        }

        /// <summary>
        /// Groups pairs of children into pairs of left and right controls.
        /// </summary>
        /// <returns>
        /// A list of controls coupled by left and right column. 
        /// </returns>
        private List<ControlPair> GetControlPairs()
        {
            var list = new List<ControlPair>();

            for (int i = 0; i < Children.Count; i++)
            {
                // Children are read in order: a DualStandard child is a label and takes the next
                // child as its partner; any other alignment, or a DualStandard child with no child
                // after it, forms a row on its own (laid out as SingleLeft).
                var aChild = Children[i];
                var columnAlignment = DataEditLayoutControl.GetColumnAlignment(aChild);

                if (columnAlignment == ColumnAlignment.DualStandard && i + 1 < Children.Count)
                {
                    // The pre-increment takes the partner and makes the loop skip it; the
                    // partner's own alignment is never checked. For example, children
                    // DualStandard, TextBox, DividerStretch, DualStandard give a pair, a single
                    // divider and a single trailing label.
                    list.Add(new ControlPair
                    {
                        LeftControl = aChild,
                        RightControl = Children[++i],
                        IsSingle = false
                    });
                }
                else
                {
                    list.Add(new ControlPair
                    {
                        LeftControl = aChild,
                        RightControl = null,
                        IsSingle = true
                    });
                }
            }

            return list;
        }
    }
}
