/*
 * Draws a line chart onto a WPF Canvas, and all of the drawing happens inside the GraphCurve
 * constructor, so building an instance is the whole operation and the object keeps no state. It
 * clears the canvas and insets a plot area 40 pixels from each edge. It then draws the X and Y
 * axes, vertical grid lines and ticks along X, ticks along Y, and finally a polyline through the
 * data points, which GetRealPoint converts from data units to pixels. Both axis minimums are fixed
 * at zero, the maximums come from the data, and each axis is split into ten steps. Boolean flags
 * turn on axis labels, point markers and coordinate labels.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GvUserControl.Helper
{
    class GraphCurve
    {
        /// <summary>
        /// canvas.Width and canvas.Height must be set explicitly, because the plot size is computed
        /// from them and not from the rendered size. An empty pointCollection makes the Max calls
        /// below throw InvalidOperationException.
        /// </summary>
        public GraphCurve(Canvas canvas, PointCollection pointCollection, bool IsShowScale, bool IsShowPoint, bool IsShowPointValue, Color colorLine, Color colorGrid)
        {
            // Clearing first means each new GraphCurve replaces the previous drawing on the same
            // canvas instead of layering on top of it.
            canvas.Children.Clear();
            // The system scrollbar width and height are taken off the canvas size before the
            // margins are applied; for example a 600-wide canvas with a 17-pixel scrollbar gives
            // width 583 and, after two 40-pixel margins, a ChartWidth of 503.
            int width = (int)(canvas.Width - SystemParameters.VerticalScrollBarWidth);
            int height = (int)(canvas.Height - SystemParameters.HorizontalScrollBarHeight);
            int OffsetX = 40;
            int OffsetY = 40;
            int ChartWidth = width - OffsetX * 2;
            int CharHeight = height - OffsetY * 2;
            // StartChartPoint is the top-left and EndChartPoint the bottom-right corner of the
            // plot area, so the X axis lies along EndChartPoint.Y and the Y axis along
            // StartChartPoint.X.
            Point StartChartPoint = new Point(OffsetX, OffsetY);
            Point EndChartPoint = new Point(width - OffsetX, height - OffsetY);
            Line XLine = new Line()
            {
                X1 = StartChartPoint.X,
                Y1 = EndChartPoint.Y,
                X2 = EndChartPoint.X,
                Y2 = EndChartPoint.Y,
                Stroke = new SolidColorBrush(colorGrid),

            };

            canvas.Children.Add(XLine);
            Line YLine = new Line()
            {
                X1 = StartChartPoint.X,
                Y1 = StartChartPoint.Y,
                X2 = StartChartPoint.X,
                Y2 = EndChartPoint.Y,
                Stroke = new SolidColorBrush(colorGrid)
            };
            canvas.Children.Add(YLine);

            // MinX and MinY stay zero, so both axes start at the origin; XStep and YStep also stay
            // zero and add nothing where they are added to pixel positions.
            double MaxY = 0d;
            double MaxX = 0d;
            double MinX = 0d;
            double MinY = 0d;
            double YStep = 0d;
            double XStep = 0d;
            // This test is true on every call because MaxY starts at zero, so the maximum always
            // comes from the data; the same holds for MaxX below.
            if (MaxY < 0.0001)
            {
                MaxY = pointCollection.Max(m => m.Y);
            }
            if (MaxX < 0.0001)
            {
                MaxX = pointCollection.Max(m => m.X);
            }

            // If either maximum is within a millionth of zero, the method returns after drawing
            // only the two axes.
            if (Math.Abs(MaxX) < 0.000001 || Math.Abs(MaxY) < 0.000001)
            {
                return;
            }
            // A negative MaxX also stops here, because the range MaxX - MinX used as a divisor
            // below would flip the scale.
            if (MinX >= MaxX)
            {
                return;
            }
            double xStep = 0d;
            if (xStep < 0.0001)
            {
                // Ten equal steps give eleven X positions; with MaxX 50 the step is 5 and ticks
                // sit at 0, 5, ... 50.
                xStep = (MaxX - MinX) / 10;
            }

            double x = MinX;
            // The extra 0.01 lets the last tick at MaxX still be drawn when repeated addition of
            // xStep lands slightly above it.
            while (x <= MaxX + 0.01)
            {
                // With ChartWidth 503 and MaxX 50, x = 25 maps to 40 + 25 * 503 / 50 = 291.5, the
                // same position GetRealPoint gives a data point with X 25.
                double PixX = StartChartPoint.X + (x * ChartWidth) / (MaxX - MinX) + XStep;

                // A 4-pixel tick hangs below the X axis, and the grid line at the same position
                // spans the full plot height.
                Line Tick = new Line()
                {
                    X1 = PixX,
                    Y1 = EndChartPoint.Y,
                    X2 = PixX,
                    Y2 = EndChartPoint.Y + 4,
                    StrokeThickness = 1,
                    Stroke = new SolidColorBrush(colorGrid),
                };
                canvas.Children.Add(Tick);
                Line VerticalGrid = new Line()
                {
                    X1 = PixX,
                    Y1 = StartChartPoint.Y,
                    X2 = PixX,
                    Y2 = EndChartPoint.Y,
                    StrokeThickness = 1,
                    Stroke = new SolidColorBrush(colorGrid)
                };
                canvas.Children.Add(VerticalGrid);
                if (IsShowScale == true)
                {
                    // InvariantCulture keeps the decimal separator a period whatever the system
                    // locale is.
                    string TextValue = x.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    TextBlock TextXLabel = new TextBlock()
                    {
                        Text = TextValue,
                        Width = 100,
                        Foreground = new SolidColorBrush(colorLine),
                        VerticalAlignment = VerticalAlignment.Top,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        TextAlignment = TextAlignment.Left,
                        FontSize = 12
                    };

                    canvas.Children.Add(TextXLabel);
                    // The label sits 5 pixels under the axis and starts 10 pixels left of its
                    // tick, so its left-aligned text begins close to the tick.
                    Canvas.SetTop(TextXLabel, EndChartPoint.Y + 5);
                    Canvas.SetLeft(TextXLabel, PixX - 10);
                }
                x += xStep;
            }

            // This check runs only after the X grid is drawn, so a negative MaxY leaves the axes
            // and X grid on the canvas but no Y ticks and no curve.
            if (MinY >= MaxY)
            {
                return;
            }
            double yStep = 0d;

            if (yStep < 0.0001)
            {
                yStep = (MaxY - MinY) / 10;
            }
            double y = MinY;
            while (y <= MaxY + 0.01)
            {
                // Screen Y grows downward, so values are subtracted from the axis: y = 0 lands on
                // EndChartPoint.Y and y = MaxY on StartChartPoint.Y. With CharHeight 400 and MaxY
                // 100, y = 25 sits 100 pixels above the axis.
                double PixY = EndChartPoint.Y - (y * CharHeight) / (MaxY - MinY) + YStep;

                Line Tick = new Line()
                {
                    X1 = StartChartPoint.X - 5,
                    Y1 = PixY,
                    X2 = StartChartPoint.X,
                    Y2 = PixY,
                    Stroke = Brushes.Red
                };
                canvas.Children.Add(Tick);
                // The zero value gets no Y label; only the X row shows a 0 at the origin.
                if (y != 0)
                {
                    if (IsShowScale == true)
                    {
                        // Y labels start at the canvas' left edge in a 30-pixel right-aligned box,
                        // so their text ends just left of the 5-pixel ticks, and they are raised 5
                        // pixels toward the tick's height.
                        TextBlock TextXLabel = new TextBlock()
                        {
                            Text = y.ToString(System.Globalization.CultureInfo.InvariantCulture),
                            Width = 30,
                            Foreground = new SolidColorBrush(colorLine),
                            FontSize = 10,
                            HorizontalAlignment = HorizontalAlignment.Right,
                            TextAlignment = TextAlignment.Right
                        };

                        canvas.Children.Add(TextXLabel);
                        Canvas.SetTop(TextXLabel, PixY - 5);
                        Canvas.SetLeft(TextXLabel, 0);
                    }
                }
                y += yStep;
            }


            // Points are joined in collection order, not sorted by X, so the caller's order
            // decides the path the line takes.
            Polyline polyline = new Polyline();
            foreach (Point point in pointCollection)
            {
                // Data values below zero map left of the Y axis or below the X axis, because the
                // minimums are fixed at zero.
                Point RealPoint = GetRealPoint(point, StartChartPoint, MaxX, MaxY, MinX, MinY, ChartWidth, CharHeight);

                polyline.Points.Add(RealPoint);
                if (IsShowPoint)
                {
                    // Each 10-pixel marker is shifted by half its size to center on the point;
                    // markers and labels are added before the polyline, so the line is drawn over
                    // them.
                    var ellipse = new Ellipse();
                    ellipse.Width = 10;
                    ellipse.Height = 10;
                    ellipse.Fill = new SolidColorBrush(colorLine);
                    canvas.Children.Add(ellipse);
                    Canvas.SetTop(ellipse, RealPoint.Y - 5);
                    Canvas.SetLeft(ellipse, RealPoint.X - 5);
                    if (IsShowPointValue)
                    {
                        TextBlock TextPoint = new TextBlock()
                        {
                            Text = "(" + point.X.ToString() + "," + point.Y.ToString() + ")",//(x,y)
                            Width = 40,
                            Foreground = new SolidColorBrush(colorLine),
                            FontSize = 10,
                            HorizontalAlignment = HorizontalAlignment.Center,
                            TextAlignment = TextAlignment.Center
                        };

                        canvas.Children.Add(TextPoint);
                        Canvas.SetTop(TextPoint, RealPoint.Y - 20);
                        Canvas.SetLeft(TextPoint, RealPoint.X - 15);
                    }
                }
            }
            polyline.Stroke = new SolidColorBrush(colorLine);
            polyline.StrokeThickness = 2;
            canvas.Children.Add(polyline);

        }
        /// <summary>
        /// Maps a data point linearly into the plot area, measuring X rightward from StartPostion.X
        /// and Y downward from StartPostion.Y, so larger values sit higher. With StartPostion.Y 40,
        /// CharHeight 400 and MaxY 100, a y of 25 becomes 40 + 75 * 400 / 100 = 340, matching the Y
        /// tick for 25. It needs MaxX &gt; MinX and MaxY &gt; MinY, which the constructor checks
        /// before calling it.
        /// </summary>
        private Point GetRealPoint(Point point, Point StartPostion, double MaxX, double MaxY, double MinX, double MinY, double ChartWidth, double CharHeight)
        {
            double realx = StartPostion.X + (point.X - MinX) * ChartWidth / (MaxX - MinX);
            double realy = StartPostion.Y + (MaxY - point.Y) * CharHeight / (MaxY - MinY);
            return new Point(realx, realy);
        }
    }
}
