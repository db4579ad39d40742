/*
 * Tests StrategyControl by reading its private chart and calling its private mouse handlers with
 * pixel positions converted from chart coordinates. They check that setting an hourly weight moves
 * its point, that hovering highlights and dragging edits a point only within range, and that the
 * chart keeps a margin on resize.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Melrenia.IEOpt.UserControls;
using Xunit;
using ZedGraph;

// StrategyControl hosted in a form, driven through its own ZedGraph mouse handlers.
public class StrategyControlTests
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    static ZedGraphControl Chart(StrategyControl control)
    {
        return (ZedGraphControl)typeof(StrategyControl).GetField("zedGraphControl1", Private).GetValue(control);
    }

    // Sends a mouse event at the pixel of the chart point (hour, weight) to the control's handler.
    static void Mouse(StrategyControl control, string handler, MouseButtons button, double hour, double weight)
    {
        // GeneralTransform maps an hour and weight on the axis scales to a pixel on the control,
        // rounded to whole pixels for the event.
        PointF at = Chart(control).GraphPane.GeneralTransform(hour, weight, CoordType.AxisXYScale);
        typeof(StrategyControl).GetMethod(handler, Private).Invoke(control, new object[] { Chart(control), new MouseEventArgs(button, 1, (int)System.Math.Round(at.X), (int)System.Math.Round(at.Y), 0) });
    }

    static StrategyControl Hosted(Form form)
    {
        StrategyControl control = new StrategyControl();
        form.Controls.Add(control);
        form.Show();
        Application.DoEvents();
        return control;
    }

    [Fact]
    public void SettingAPropertyMovesItsPoint()
    {
        using (Form form = new Form())
        {
            StrategyControl control = Hosted(form);
            control.Time05 = 20;
            control.Time24 = 12;
            IPointList points = Chart(control).GraphPane.CurveList[0].Points;
            Assert.Equal((5, 20), (points[5].X, points[5].Y));
            // Hour 24 is drawn at X 0, the first point, while the other hours sit at their own
            // index.
            Assert.Equal((0, 12), (points[0].X, points[0].Y));
        }
    }

    [Fact]
    public void DraggingAPointChangesItsWeightWithin0To50()
    {
        using (Form form = new Form())
        {
            StrategyControl control = Hosted(form);
            // Hovering over hour 8 at weight 7, where a new control places that point, turns the
            // symbol fill YellowGreen.
            Mouse(control, "zedGraphControl1_MouseMoveEvent", MouseButtons.None, 8, 7);
            LineItem curve = (LineItem)Chart(control).GraphPane.CurveList[0];
            Assert.Equal(Color.YellowGreen, curve.Symbol.Fill.Color);

            Mouse(control, "zedGraphControl1_MouseDownEvent", MouseButtons.Left, 8, 7);
            Assert.True(curve.IsSelected);
            Mouse(control, "zedGraphControl1_MouseMoveEvent", MouseButtons.Left, 8, 15);
            // Pixel rounding makes the dragged weight only near 15, so a range is checked, along
            // with two-decimal rounding and the curve point matching the property.
            Assert.InRange(control.Time08, 14, 16);
            Assert.Equal(System.Math.Round(control.Time08, 2), control.Time08);
            Assert.Equal(control.Time08, curve.Points[8].Y);
            double kept = control.Time08;
            // Weight 80 is outside 0 to 50, so the move is ignored and the earlier value kept.
            Mouse(control, "zedGraphControl1_MouseMoveEvent", MouseButtons.Left, 8, 80);
            Assert.Equal(kept, control.Time08);
            Mouse(control, "zedGraphControl1_MouseUpEvent", MouseButtons.Left, 8, 15);
            Assert.False(curve.IsSelected);
            // The neighbouring hour keeps its value, 3 on a new control.
            Assert.Equal(3, control.Time07);
        }
    }

    [Fact]
    public void ResizingKeepsATenPixelMargin()
    {
        using (Form form = new Form())
        {
            StrategyControl control = Hosted(form);
            control.Size = new Size(500, 300);
            // A 500 × 300 control gives the chart 480 × 280 at (10, 10), ten pixels off each edge.
            Assert.Equal(new Rectangle(10, 10, 480, 280), Chart(control).Bounds);
        }
    }
}
