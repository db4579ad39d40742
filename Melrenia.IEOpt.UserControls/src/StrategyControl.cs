/*
 * Draws 24 hourly weights as one filled ZedGraph line curve and lets the user change a weight by
 * dragging its point vertically. Each weight is kept in a private field behind a public property.
 * Every setter also writes the value into the matching chart point through CreateGraph(int,
 * double). The mouse handlers share state across calls: a press on the curve picks the point
 * nearest the clicked hour and sets IsClick; moves with the left button held then write the new Y
 * through UpdateValue into the property; the release clears the selection. With no button held,
 * moves highlight the curve under the cursor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ZedGraph;

namespace Melrenia.IEOpt.UserControls
{
	/// <summary>
	/// Summary description for StrategyControl.
	/// </summary>
	public partial class StrategyControl : UserControl
	{
		/// <summary>
		/// Curve hit by the last left press. The mouse-up handler clears its IsSelected flag.
		/// </summary>
		private ZedGraph.LineItem SelectLineItem;
		/// <summary>
		/// Last curve the cursor hovered over. Its symbols are shown yellow-green and turn back to
		/// green on the next mouse move.
		/// </summary>
		private ZedGraph.LineItem TouchLineItem;
		/// <summary>
		/// The PointPair object inside the curve's point list that is being dragged, so writing its
		/// Y moves the plotted point directly.
		/// </summary>
		private ZedGraph.PointPair SelectPointPair;
		/// <summary>
		/// True from a left press that hit the curve until the left button is released. It gates
		/// the drag branch of the mouse-move handler.
		/// </summary>
		private bool IsClick;

		/// <summary>
		/// Backing weights, one per hour, that shape the starting curve. time24 is plotted at x =
		/// 0, not x = 24.
		/// </summary>
		private double time01 = 2;
		private double time02 = 2;
		private double time03 = 2;
		private double time04 = 1;
		private double time05 = 1;
		private double time06 = 2;
		private double time07 = 3;
		private double time08 = 7;
		private double time09 = 8;
		private double time10 = 9;
		private double time11 = 6;
		private double time12 = 5;
		private double time13 = 5;
		private double time14 = 5;
		private double time15 = 6;
		private double time16 = 7;
        private double time17 = 6;
        private double time18 = 3;
        private double time19 = 4;
        private double time20 = 4;
        private double time21 = 3;
        private double time22 = 3;
        private double time23 = 3;
        private double time24 = 2;

		/// <summary>
		/// The order matters. InitializeComponent creates zedGraphControl1, the handlers are
		/// attached, and then CreateGraph builds the curve that every setter later looks up as
		/// CurveList[0].
		/// </summary>
		public StrategyControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			zedGraphControl1.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
			zedGraphControl1.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
			zedGraphControl1.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
			this.SizeChanged += new EventHandler((sender, e) => SetSize());
			CreateGraph();
		}

		#region 属性

		/// <summary>
		/// Time01 to Time23 all follow this pattern: the setter stores the value and then moves the
		/// plotted point whose x equals the hour number. The setters check no range, so the 0 to 50
		/// limit applies only to dragging.
		/// </summary>
		public double Time01
		{
			get
			{
				return time01;
			}
			set
			{
				time01 = value;
				CreateGraph(1, value);
			}
		}

		public double Time02
		{
			get
			{
				return time02;
			}
			set
			{
				time02 = value;
				CreateGraph(2, value);
			}
		}

		public double Time03
		{
			get
			{
				return time03;
			}
			set
			{
				time03 = value;
				CreateGraph(3, value);
			}
		}

		public double Time04
		{
			get
			{
				return time04;
			}
			set
			{
				time04 = value;
				CreateGraph(4, value);
			}
		}

		public double Time05
		{
			get
			{
				return time05;
			}
			set
			{
				time05 = value;
				CreateGraph(5, value);
			}
		}

		public double Time06
		{
			get
			{
				return time06;
			}
			set
			{
				time06 = value;
				CreateGraph(6, value);
			}
		}

		public double Time07
		{
			get
			{
				return time07;
			}
			set
			{
				time07 = value;
				CreateGraph(7, value);
			}
		}

		public double Time08
		{
			get
			{
				return time08;
			}
			set
			{
				time08 = value;
				CreateGraph(8, value);
			}
		}

		public double Time09
		{
			get
			{
				return time09;
			}
			set
			{
				time09 = value;
				CreateGraph(9, value);
			}
		}

		public double Time10
		{
			get
			{
				return time10;
			}
			set
			{
				time10 = value;
				CreateGraph(10, value);
			}
		}

		public double Time11
		{
			get
			{
				return time11;
			}
			set
			{
				time11 = value;
				CreateGraph(11, value);
			}
		}

		public double Time12
		{
			get
			{
				return time12;
			}
			set
			{
				time12 = value;
				CreateGraph(12, value);
			}
		}

		public double Time13
		{
			get
			{
				return time13;
			}
			set
			{
				time13 = value;
				CreateGraph(13, value);
			}
		}

		public double Time14
		{
			get
			{
				return time14;
			}
			set
			{
				time14 = value;
				CreateGraph(14, value);
			}
		}

		public double Time15
		{
			get
			{
				return time15;
			}
			set
			{
				time15 = value;
				CreateGraph(15, value);
			}
		}

		public double Time16
		{
			get
			{
				return time16;
			}
			set
			{
				time16 = value;
				CreateGraph(16, value);
			}
		}

        public double Time17
        {
            get
            {
                return time17;
            }
            set
            {
                time17 = value;
                CreateGraph(17, value);
            }
        }

        public double Time18
        {
            get
            {
                return time18;
            }
            set
            {
                time18 = value;
                CreateGraph(18, value);
            }
        }

        public double Time19
        {
            get
            {
                return time19;
            }
            set
            {
                time19 = value;
                CreateGraph(19, value);
            }
        }

        public double Time20
        {
            get
            {
                return time20;
            }
            set
            {
                time20 = value;
                CreateGraph(20, value);
            }
        }

        public double Time21
        {
            get
            {
                return time21;
            }
            set
            {
                time21 = value;
                CreateGraph(21, value);
            }
        }

        public double Time22
        {
            get
            {
                return time22;
            }
            set
            {
                time22 = value;
                CreateGraph(22, value);
            }
        }

        public double Time23
        {
            get
            {
                return time23;
            }
            set
            {
                time23 = value;
                CreateGraph(23, value);
            }
        }

        public double Time24
        {
            get
            {
                return time24;
            }
            set
            {
                time24 = value;
                // Hour 24 is drawn at x = 0, so the setter passes 0 as the x to update.
                CreateGraph(0, value);
            }
        }

		#endregion

		#region 方法

        /// <summary>
        /// 创建关键词点击行为曲线
        /// </summary>
        /// <param name="time"></param>
        /// <param name="value"></param>
		private void CreateGraph(int time, double value)
		{
			// Updates one point of the first curve. It compares each point's X, truncated to int,
			// with time, then sets Y, recomputes the axes and repaints. The points have whole X
			// values from 0 to 23, so only times in that range match a point.
			CurveItem curve = zedGraphControl1.GraphPane.CurveList[0];
			IPointList points = curve.Points;
			if (curve.GetType() == typeof(LineItem))
			{
				for (int index = 0; index < points.Count; index++)
				{
					if (time == (int)points[index].X)
					{
						points[index].Y = value;
						// AxisChange recomputes the axis scales so that a raised or lowered value
						// still fits the visible range.
						zedGraphControl1.AxisChange();
						this.zedGraphControl1.Refresh();
					}
				}
			}
		}

        /// <summary>
        /// 创建点击行为曲线
        /// </summary>
		private void CreateGraph()
		{
			// Builds the whole pane: titles, the 24 points read from the current property values,
			// one curve, and the fills.
			GraphPane myPane = zedGraphControl1.GraphPane;

			myPane.Title.Text = "关键词点击行为曲线";

			myPane.XAxis.Title.Text = "时间";
			myPane.YAxis.Title.Text = "权重";

			PointPairList point = new PointPairList();
            // Hour 24 goes first at x = 0 so the list runs 0 to 23 in order. With the default
            // time24 of 2 this gives the point (0, 2).
            point.Add(0, Time24); 
			point.Add(1, Time01);
			point.Add(2, Time02);
			point.Add(3, Time03);
			point.Add(4, Time04);
			point.Add(5, Time05);
			point.Add(6, Time06);
			point.Add(7, Time07);
			point.Add(8, Time08);
			point.Add(9, Time09);
			point.Add(10, Time10);
			point.Add(11, Time11);
			point.Add(12, Time12);
			point.Add(13, Time13);
			point.Add(14, Time14);
			point.Add(15, Time15);
			point.Add(16, Time16);
			point.Add(17, Time17);
			point.Add(18, Time18);
			point.Add(19, Time19);
			point.Add(20, Time20);
			point.Add(21, Time21);
			point.Add(22, Time22);
			point.Add(23, Time23);

            //对GraphList中的CurveList进行编辑
            myPane.CurveList.Clear();
            // The curve list was cleared just before, so the curve added below becomes
            // CurveList[0], the index that CreateGraph(int, double) reads. Scale.Max = 23 ends the
            // x axis at the last point.
            myPane.XAxis.Type = AxisType.Linear;
            myPane.XAxis.Scale.Max = 23;
            // The line fill shades the area under the curve. Green symbols are the resting color
            // that the mouse-move handler compares against to undo a hover highlight.
            LineItem myCurve = myPane.AddCurve("点击", point, Color.Green, SymbolType.Circle);
            myCurve.Line.Fill = new Fill(Color.White, Color.YellowGreen, 45F);
            myCurve.Symbol.Fill = new Fill(Color.Green);

            // Fill the chart background with a color gradient
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45F);
            // Fill the pane background with a color gradient
            myPane.Fill = new Fill(Color.White, Color.FromArgb(232, 232, 232), 45F);

			// Only the scales are computed here. The control draws them on its next paint.
			zedGraphControl1.AxisChange();
		}

        /// <summary>
        /// Leaves a 10-pixel margin on every side. For example, a 410×218 client area gives a chart
        /// of 390×198.
        /// </summary>
        private void SetSize()
        {
            this.zedGraphControl1.Location = new System.Drawing.Point(10, 10);
            this.zedGraphControl1.Size = new System.Drawing.Size(this.ClientRectangle.Width - 20, this.ClientRectangle.Height - 20);
        }

		#endregion

		#region 事件

        /// <summary>
        /// 鼠标左键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
		private bool zedGraphControl1_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			object nearestObject;
			int index;
			// On a left press over the curve, selects it and picks the point whose X equals the
			// click's x rounded to the nearest hour. For example, a click at x = 7.6 rounds to 8
			// and picks Time08's point.
			if(e.Button == MouseButtons.Left)
			{
				PointF point = new PointF(e.X, e.Y);
				// CreateGraphics supplies the drawing surface that ZedGraph uses to measure
				// objects when it hit-tests the cursor position.
				using (Graphics g = this.CreateGraphics())
				{
					zedGraphControl1.GraphPane.FindNearestObject(point, g, out nearestObject, out index);
				}
				CurveItem cur;//当前曲线对象
				int pointindex;//离鼠标最近的当前曲线上的点的索引，这个索引可以用来精确定位当前曲线上的任何一个点
				zedGraphControl1.GraphPane.FindNearestPoint(point, out cur, out pointindex);

				if (nearestObject != null)
				{
					if(nearestObject.GetType() == typeof(LineItem))
					{
						// 选中曲线
						SelectLineItem = (LineItem)nearestObject;
						SelectLineItem.IsSelected = true;
						zedGraphControl1.AxisChange();
						this.zedGraphControl1.Refresh();

						// 获取点击位置在坐标系统中的坐标
						double x,y;
						// ReverseTransform converts the pixel location into axis units, so x is an
						// hour value and y is a weight.
						zedGraphControl1.GraphPane.ReverseTransform(e.Location, out x, out y);

						//找到在此坐标附近的点对象
						IPointList curveList = SelectLineItem.Points;
						// Scans every point and keeps the one whose X matches the rounded click x.
						for( int i = 0; i < curveList.Count; i++ )
						{
							//此处将X坐标进行了四舍五入转化成整形
							if((int)System.Math.Round(x)== (int)curveList[i].X)
							{
								SelectPointPair = curveList[i];
								zedGraphControl1.AxisChange();
								this.zedGraphControl1.Refresh();
							}
						}
						// Set only after a curve hit, which arms the drag path in the mouse-move
						// handler.
						IsClick = true;
					}
				}
			}
			// Returning false leaves ZedGraph free to run its own default handling of the event.
			return false;
		}

        /// <summary>
        /// 鼠标左键弹起时设置选中曲线恢复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
		private bool zedGraphControl1_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			// A left release after a curve press clears the selection highlight and ends the drag.
			if(e.Button == MouseButtons.Left)
			{
				if(IsClick)
				{
					SelectLineItem.IsSelected = false;
					zedGraphControl1.AxisChange();
					this.zedGraphControl1.Refresh();
					IsClick = false;
				}
			}
			return false;
		}

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
		private bool zedGraphControl1_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			if (TouchLineItem != null)
			{
				// Resets the last hovered curve's symbols to green. The color check skips the
				// repaint when they are already green.
				if (TouchLineItem.Symbol.Fill.Color != Color.Green)
				{
					TouchLineItem.Symbol.Fill = new Fill(Color.Green);
					zedGraphControl1.AxisChange();
					this.zedGraphControl1.Refresh();
				}
			}

			// With the left button held this is a drag; otherwise it is hover highlighting.
			if(e.Button == MouseButtons.Left)
			{
				if(IsClick)
				{
					// 获取点击位置在坐标系统中的坐标
					double x,y;
					zedGraphControl1.GraphPane.ReverseTransform(e.Location, out x, out y);
					// Rounds to two decimals. For example, a cursor at 12.3456 gives 12.35.
					y = System.Math.Round(y, 2);

					// A move above 50 or below 0 is ignored, so the point stays at the last
					// accepted value. Dragging to 55 leaves it where it was.
					if (y > 50 || y <0)
					{
						return false;
					}

					//找到此坐标对应的compouds对象的Y坐标,并修改此坐标
					SelectPointPair.Y = System.Math.Round(y,2);
					// Routes the new weight through the matching property. The setter stores the
					// field and writes the same Y into the point again, which keeps the fields and
					// the chart in step.
					this.UpdateValue((int)Math.Round(SelectPointPair.X), Math.Round(y, 2));

					zedGraphControl1.AxisChange();
					this.zedGraphControl1.Refresh();
				}
			}
			else
			{
				// Hover path: highlights the curve under the cursor in yellow-green until the next
				// move.
				object nearestObject;
				int index;
				PointF point = new PointF(e.X, e.Y);
				using (Graphics g = this.CreateGraphics())
				{
					zedGraphControl1.GraphPane.FindNearestObject(point, g, out nearestObject, out index);
				}

				if (nearestObject != null)
				{
					if(nearestObject.GetType() == typeof(LineItem))
					{
						TouchLineItem = (LineItem)nearestObject;
						TouchLineItem.Symbol.Fill = new Fill(Color.YellowGreen);
						zedGraphControl1.AxisChange();
						this.zedGraphControl1.Refresh();
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Maps an x value to its property: 0 goes to Time24 and 1 to 23 go to Time01 to Time23.
		/// Values with no case change nothing.
		/// </summary>
		private void UpdateValue(int time, double value)
		{
			switch (time)
			{
				case 0:
					Time24 = value;
					break;
				case 1:
					Time01 = value;
					break;
				case 2:
					Time02 = value;
					break;
				case 3:
					Time03 = value;
					break;
				case 4:
					Time04 = value;
					break;
				case 5:
					Time05 = value;
					break;
				case 6:
					Time06 = value;
					break;
				case 7:
					Time07 = value;
					break;
				case 8:
					Time08 = value;
					break;
				case 9:
					Time09 = value;
					break;
				case 10:
					Time10 = value;
					break;
				case 11:
					Time11 = value;
					break;
				case 12:
					Time12 = value;
					break;
				case 13:
					Time13 = value;
					break;
				case 14:
					Time14 = value;
					break;
				case 15:
					Time15 = value;
					break;
				case 16:
					Time16 = value;
					break;
				case 17:
					Time17 = value;
					break;
				case 18:
					Time18 = value;
					break;
				case 19:
					Time19 = value;
					break;
				case 20:
					Time20 = value;
					break;
				case 21:
					Time21 = value;
					break;
				case 22:
					Time22 = value;
					break;
				case 23:
					Time23 = value;
					break;
				case 24:
					Time24 = value;
					break;
			}
		}

		#endregion
	}
}
