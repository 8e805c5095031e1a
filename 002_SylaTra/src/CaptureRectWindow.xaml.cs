/*
 * A WPF dialog that shows an image of the screen as its background and lets the user drag out a
 * rectangle on it, then hands back the rectangle's edges, a cropped image and a file name. Mouse
 * down records which handle, edge strip or body was grabbed together with the cursor point and the
 * four edges at that moment. Each mouse move rebuilds the edges from that record plus the cursor
 * offset, clamps them to the window, can force a 4:3 or 16:9 ratio, and then calls updatePosition
 * to lay out the frame, handles, dimming masks, size label and button bar. A caller may set hasPar
 * and the fInit fields before the window loads to seed the rectangle, and reads the Area
 * properties, GetScreenshot and GetFileName after the dialog returns true. The file name box
 * strips characters and enables or disables the OK button.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SylaTra
{
    /// <summary>
    /// CaptureRectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CaptureRectWindow : Window
    {
        /// <summary>
        /// 获取截取的区域信息：左
        /// </summary>
        public int AreaLeft { get; private set; }
        /// <summary>
        /// 获取截取的区域信息：右
        /// </summary>
        public int AreaRight { get; private set; }
        /// <summary>
        /// 获取截取的区域信息：上
        /// </summary>
        public int AreaTop { get; private set; }
        /// <summary>
        /// 获取截取的区域信息：下
        /// </summary>
        public int AreaBottom { get; private set; }
        /// <summary>
        /// These derived values are non-negative after any mouse move, because canvas_MouseMove
        /// swaps crossed edges before it returns.
        /// </summary>
        public int AreaX { get { return AreaLeft; } }
        public int AreaY { get { return AreaTop; } }
        public int AreaWindth { get { return AreaRight - AreaLeft; } }
        public int AreaHeight { get { return AreaBottom - AreaTop; } }
        /// <summary>
        /// When true at load time, Window_Loaded seeds the rectangle from fInitX, fInitY, fInitW
        /// and fInitH instead of centring a default box.
        /// </summary>
        public bool hasPar = false;
        public float fInitW, fInitH, fInitX, fInitY, fScreenScaleX, fScreenScaleY;

        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <returns>去除首尾空格后的文件名</returns>
        public string GetFileName()
        {
            // Leading and trailing spaces are removed here; the text box itself may still hold
            // them.
            return FileNameTB.Text.Trim();
        }
        /// <summary>
        /// 设置文件名
        /// </summary>
        /// <param name="fileName"></param>
        public void SetFileName(string fileName)
        {
            // Setting Text raises the box's TextChanged event, so a name holding forbidden
            // characters can be rewritten right after this call.
            FileNameTB.Text = fileName;
        }

        /// <summary>
        /// 隐藏设置按钮
        /// </summary>
        public void HideSetBtn()
        {
            // Besides hiding the settings grid, this enables OK whatever the name is and shrinks
            // the button bar by 42 by 24 to fit what remains; each extra call shrinks it again.
            grid.Visibility = Visibility.Collapsed;
            BtnOk.IsEnabled = true;
            BtnBar.Width -= 42;
            BtnBar.Height -= 24;
        }

        /// <summary>
        /// 获取截图图片
        /// </summary>
        /// <returns>截图图片</returns>
        public ImageSource GetScreenshot()
        {
            // Crops the background bitmap to the current Area edges, e.g. Left 100, Top 50, Right
            // 500, Bottom 350 gives the rect (100, 50, 400, 300); null comes back if the
            // background is not an ImageBrush over a BitmapSource or if the crop throws.
            ImageBrush imgBrush = Background as ImageBrush;
            if (imgBrush != null)
            {
                BitmapSource sourceImage = imgBrush.ImageSource as BitmapSource;
                if (sourceImage != null)
                {
                    try
                    {
                        //截取选择的区域
                        System.Windows.Int32Rect rect = new System.Windows.Int32Rect(AreaLeft,
                                    AreaTop,
                                    AreaRight - AreaLeft,
                                    AreaBottom - AreaTop);
                        return BitmapHelper.SplitImage(sourceImage, rect);
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine(e);
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The element grabbed at mouse down, compared by reference in canvas_MouseMove; null means
        /// no drag is in progress.
        /// </summary>
        object tempRect = null;
        /// <summary>
        /// Cursor position on the canvas when the drag started.
        /// </summary>
        System.Windows.Point tempPoint;
        /// <summary>
        /// Edges saved at mouse down; every move recomputes from these plus the total offset since
        /// the press, so rounding does not pile up over many moves.
        /// </summary>
        int tempTop;
        int tempBottom;
        int tempLeft;
        int tempRight;

        /// <summary>
        /// 0 means a free ratio; values 1 and 2 stop the whole box from being moved and make the
        /// ratio buttons reset it to a centred default box.
        /// </summary>
        int rectFlag = 0;
        //flag:3-4:3; 4-16:9

        public CaptureRectWindow()
        {
            // Builds the XAML tree, which assigns the named elements used below.
            InitializeComponent();
        }

        /// <summary>
        /// Runs after layout, so ActualWidth and ActualHeight are known and can bound the
        /// rectangle; the background image is set first.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Background = new ImageBrush(BitmapHelper.ToBitmapSource(BitmapHelper.GetScreenSnapshot()));
            if (hasPar)
            {
                // The seed is shifted inward by 8 on the left and 7 on the right and bottom, e.g.
                // fInitX 100 and fInitW 500 give Left 108 and Right 593, then each edge is clamped
                // to the window.
                AreaLeft = (int)fInitX + 8;
                if (AreaLeft < 0) AreaLeft = 0;
                AreaRight = (int)(fInitX + fInitW) - 7;
                if (AreaRight > this.ActualWidth) AreaRight = (int)this.ActualWidth;

                AreaTop = (int)fInitY;
                if (AreaTop < 0) AreaTop = 0;
                AreaBottom = (int)(fInitY + fInitH) - 7;
                if (AreaBottom > this.ActualHeight) AreaBottom = (int)this.ActualHeight;
            }
            else
            {
                // Default is a centred 400 by 300 box, e.g. a 1920 by 1080 window gives Left 760,
                // Right 1160, Top 390, Bottom 690.
                AreaLeft = (int)(ActualWidth * 0.5 - 200);
                AreaRight = AreaLeft + 400;
                AreaTop = (int)(ActualHeight * 0.5 - 150);
                AreaBottom = AreaTop + 300;
            }
            // Every change to the Area edges must be followed by this call, or the visuals stay
            // where they were.
            updatePosition();
        }

        /// <summary>
        /// 更新窗口位置
        /// </summary>
        private void updatePosition()
        {
            /* Rect0 */
            Canvas.SetLeft(Rect0, AreaLeft);
            // Rect0 is the selection frame, sized exactly to the Area edges.
            Canvas.SetTop(Rect0, AreaTop);
            Rect0.Width = AreaRight - AreaLeft;
            Rect0.Height = AreaBottom - AreaTop;

            /* Rect1,2,3,4 */
            double mid = Rect1.Width * 0.5;
            Canvas.SetLeft(Rect1, AreaLeft - mid);
            Canvas.SetTop(Rect1, AreaTop - mid);

            Canvas.SetLeft(Rect2, AreaRight - mid - 1);
            Canvas.SetTop(Rect2, AreaTop - mid);

            Canvas.SetLeft(Rect3, AreaLeft - mid);
            Canvas.SetTop(Rect3, AreaBottom - mid - 1);

            Canvas.SetLeft(Rect4, AreaRight - mid - 1);
            Canvas.SetTop(Rect4, AreaBottom - mid - 1);

            /* Rect5,6,7,8 */
            Canvas.SetLeft(Rect5, (AreaLeft + AreaRight - 1) / 2 - mid);
            Canvas.SetTop(Rect5, AreaTop - mid);

            Canvas.SetLeft(Rect6, AreaLeft - mid);
            Canvas.SetTop(Rect6, (AreaTop + AreaBottom - 1) / 2 - mid);

            Canvas.SetLeft(Rect7, AreaRight - mid - 1);
            Canvas.SetTop(Rect7, (AreaTop + AreaBottom - 1) / 2 - mid);

            Canvas.SetLeft(Rect8, (AreaLeft + AreaRight - 1) / 2 - mid);
            Canvas.SetTop(Rect8, AreaBottom - mid - 1);

            /* Grid1,2 */
            Canvas.SetLeft(Grid1, AreaLeft);
            Canvas.SetTop(Grid1, AreaTop - mid);
            Grid1.Width = Rect0.Width;

            Canvas.SetLeft(Grid2, AreaLeft - mid);
            Canvas.SetTop(Grid2, AreaTop);
            Grid2.Height = Rect0.Height;

            Canvas.SetLeft(Grid3, AreaRight - 1 - mid);
            Canvas.SetTop(Grid3, AreaTop);
            Grid3.Height = Rect0.Height;

            Canvas.SetLeft(Grid4, AreaLeft);
            Canvas.SetTop(Grid4, AreaBottom - 1 - mid);
            Grid4.Width = Rect0.Width;

            /* RectTop,..., */
            Canvas.SetLeft(RectTop, 0);
            Canvas.SetTop(RectTop, 0);
            RectTop.Width = this.ActualWidth;
            RectTop.Height = AreaTop;

            Canvas.SetLeft(RectBottom, 0);
            Canvas.SetTop(RectBottom, AreaBottom);
            RectBottom.Width = this.ActualWidth;
            RectBottom.Height = this.ActualHeight - AreaBottom;

            Canvas.SetLeft(RectLeft, 0);
            Canvas.SetTop(RectLeft, AreaTop);
            RectLeft.Width = AreaLeft;
            RectLeft.Height = AreaBottom - AreaTop;

            Canvas.SetLeft(RectRight, AreaRight);
            Canvas.SetTop(RectRight, AreaTop);
            RectRight.Width = this.ActualWidth - AreaRight;
            RectRight.Height = AreaBottom - AreaTop;

            /* CoordPane */
            CoordText.Text = (int)((AreaRight - AreaLeft) * NorteVex.MainWindow.fScreenScaleX) + "  ×  " +
                ((int)((AreaBottom - AreaTop) * NorteVex.MainWindow.fScreenScaleY));

            // The size label normally sits just above the top-left corner; with too little room
            // above it drops inside at AreaTop, and with too little room to the right it moves
            // left so its right edge meets AreaLeft.
            double tempx, tempy;
            if (CoordPane.ActualWidth > (this.ActualWidth - AreaLeft))
            {
                tempx = AreaLeft - CoordPane.ActualWidth;
            }
            else
            {
                tempx = AreaLeft;
            }

            if (CoordPane.ActualHeight > AreaTop)
            {
                tempy = AreaTop;
            }
            else
            {
                tempy = AreaTop - CoordPane.ActualHeight;
            }
            Canvas.SetLeft(CoordPane, tempx);
            Canvas.SetTop(CoordPane, tempy);

            /* BtnBar */
            if (BtnBar.ActualWidth > AreaRight)
            {
                tempx = 0;
            }
            else
            {
                tempx = AreaRight - BtnBar.ActualWidth - 2;
            }

            if (BtnBar.ActualHeight > this.ActualHeight - AreaBottom - 5)
            {
                tempy = AreaBottom - BtnBar.ActualHeight - 5;
            }
            else
            {
                tempy = AreaBottom + 5;
            }

            Canvas.SetLeft(BtnBar, tempx);
            Canvas.SetTop(BtnBar, tempy);
        }

        /// <summary>
        /// Order of tests decides priority: corner handles first, then edge strips or their
        /// midpoint handles, then the body, because these elements overlap near the frame.
        /// </summary>
        private void canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (Rect1.IsMouseOver)
                {
                    tempRect = Rect1;
                }
                else if (Rect2.IsMouseOver)
                {
                    tempRect = Rect2;
                }
                else if (Rect3.IsMouseOver)
                {
                    tempRect = Rect3;
                }
                else if (Rect4.IsMouseOver)
                {
                    tempRect = Rect4;
                }

                else if (Grid1.IsMouseOver || Rect5.IsMouseOver)
                {
                    // A midpoint handle maps to its edge strip so canvas_MouseMove only needs one
                    // case per edge.
                    tempRect = Grid1;
                }
                else if (Grid2.IsMouseOver || Rect6.IsMouseOver)
                {
                    tempRect = Grid2;
                }
                else if (Grid3.IsMouseOver || Rect7.IsMouseOver)
                {
                    tempRect = Grid3;
                }
                else if (Grid4.IsMouseOver || Rect8.IsMouseOver)
                {
                    tempRect = Grid4;
                }

                else if (Rect0.IsMouseOver)
                {
                    tempRect = Rect0;
                }
                else
                {
                    tempRect = null;
                }

                if (tempRect != null)
                {
                    // Position and edges are captured only when something was grabbed, so a click
                    // outside the box leaves the previous record untouched.
                    tempPoint = e.GetPosition(canvas);
                    tempLeft = AreaLeft;
                    tempRight = AreaRight;
                    tempTop = AreaTop;
                    tempBottom = AreaBottom;
                }
            }
        }
        private void canvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Ends any drag; later moves with tempRect null change nothing.
            tempRect = null;
        }

        private void canvas_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button held are ignored, so hovering never changes the box.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            System.Windows.Point p1 = e.GetPosition(canvas);

            // Dragging the body shifts all four edges by the same offset, keeping the size.
            if (Rect0 == tempRect)
            {
                // A flag of 1 or 2 blocks moving the whole box.
                if ((rectFlag == 1) || (rectFlag == 2))
                    return;
                double dx = p1.X - tempPoint.X;
                double dy = p1.Y - tempPoint.Y;
                AreaLeft = (int)(tempLeft + dx);
                AreaRight = (int)(tempRight + dx);
                AreaTop = (int)(tempTop + dy);
                AreaBottom = (int)(tempBottom + dy);

                // Clamping keeps the size: with height 1080, tempTop 800, tempBottom 1000 and dy
                // 150, Bottom would be 1150, so Top becomes 800 + 80 = 880 and Bottom 1080.
                if (AreaTop < 0)
                {
                    AreaTop = 0;
                    AreaBottom = tempBottom - tempTop;
                }
                else if (AreaBottom > (int)(this.ActualHeight))
                {
                    AreaTop = tempTop + (int)(this.ActualHeight - tempBottom);
                    AreaBottom = (int)(this.ActualHeight);
                }

                // The same size-keeping clamp is applied on the horizontal axis.
                if (AreaLeft < 0)
                {
                    AreaLeft = 0;
                    AreaRight = tempRight - tempLeft;
                }
                else if (AreaRight > (int)(this.ActualWidth))
                {
                    AreaLeft = tempLeft + (int)(this.ActualWidth - tempRight);
                    AreaRight = (int)(this.ActualWidth);
                }

                updatePosition();
            }
            else if (tempRect != null)
            {
                // Start from the saved edges so only the edges tied to the grabbed element change.
                AreaLeft = tempLeft;
                AreaRight = tempRight;
                AreaTop = tempTop;
                AreaBottom = tempBottom;

                // The top edge moves for the two top corners and the top strip; it is clamped to 0
                // through ActualHeight and nudged up one when it meets the bottom, so the height
                // is never zero.
                if (Rect1 == tempRect || Rect2 == tempRect || Grid1 == tempRect)
                {
                    double dy = p1.Y - tempPoint.Y;
                    AreaTop = (int)(tempTop + dy);
                    if (AreaTop < 0)
                    {
                        AreaTop = 0;
                    }
                    else if (AreaTop > (int)(this.ActualHeight))
                    {
                        AreaTop = (int)(this.ActualHeight);
                    }
                    if (AreaTop == AreaBottom)
                    {
                        AreaTop -= 1;
                    }
                }

                // The left edge moves for the two left corners and the left strip, clamped and
                // nudged the same way.
                if (Rect1 == tempRect || Rect3 == tempRect || Grid2 == tempRect)
                {
                    double dx = p1.X - tempPoint.X;
                    AreaLeft = (int)(tempLeft + dx);
                    if (AreaLeft < 0)
                    {
                        AreaLeft = 0;
                    }
                    else if (AreaLeft > (int)(this.ActualWidth))
                    {
                        AreaLeft = (int)(this.ActualWidth);
                    }
                    if (AreaLeft == AreaRight)
                    {
                        AreaLeft -= 1;
                    }
                }

                // The right edge moves for the two right corners and the right strip; a tie with
                // the left edge pushes it right by one.
                if (Rect2 == tempRect || Rect4 == tempRect || Grid3 == tempRect)
                {
                    double dx = p1.X - tempPoint.X;
                    AreaRight = (int)(tempRight + dx);
                    if (AreaRight < 0)
                    {
                        AreaRight = 0;
                    }
                    else if (AreaRight > (int)(this.ActualWidth))
                    {
                        AreaRight = (int)(this.ActualWidth);
                    }
                    if (AreaLeft == AreaRight)
                    {
                        AreaRight += 1;
                    }
                }

                // The bottom edge moves for the two bottom corners and the bottom strip; a tie
                // with the top pushes it down by one.
                if (Rect3 == tempRect || Rect4 == tempRect || Grid4 == tempRect)
                {
                    double dy = p1.Y - tempPoint.Y;
                    AreaBottom = (int)(tempBottom + dy);
                    if (AreaBottom < 0)
                    {
                        AreaBottom = 0;
                    }
                    else if (AreaBottom > (int)(this.ActualHeight))
                    {
                        AreaBottom = (int)(this.ActualHeight);
                    }
                    if (AreaTop == AreaBottom)
                    {
                        AreaBottom += 1;
                    }
                }

                // ww by hh is the enforced ratio; both stay zero and the block below is skipped
                // when rectFlag is neither 3 nor 4.
                int ww = 0, hh = 0;
                if (rectFlag == 3)
                {
                    ww = 4;
                    hh = 3;
                }
                else if (rectFlag == 4)
                {
                    ww = 16;
                    hh = 9;
                }

                if (ww != 0 && hh != 0)
                {
                    // For a corner, comparing width times hh with height times ww shows which side
                    // is relatively larger; that side wins and the other is recomputed about the
                    // opposite, fixed corner, e.g. 4:3 with width 400 and height 200 gives 1200 >
                    // 800, so Top becomes Bottom minus 300.
                    if (tempRect == Rect1)
                    {
                        if (Math.Abs(AreaRight - AreaLeft) * hh > Math.Abs(AreaBottom - AreaTop) * ww)
                        {
                            AreaTop = AreaBottom - (AreaRight - AreaLeft) * hh / ww;
                            // If the recomputed edge leaves the window it is clamped and the other
                            // side is recomputed from the clamped one; integer division can leave
                            // the ratio off by one pixel.
                            if (AreaTop < 0)
                            {
                                AreaTop = 0;
                                AreaLeft = AreaRight - (AreaBottom - AreaTop) * ww / hh;
                            }
                            else if (AreaTop > ActualHeight)
                            {
                                AreaTop = (int)ActualHeight;
                                AreaLeft = AreaRight - (AreaBottom - AreaTop) * ww / hh;
                            }
                        }
                        else
                        {
                            AreaLeft = AreaRight - (AreaBottom - AreaTop) * ww / hh;
                            if (AreaLeft < 0)
                            {
                                AreaLeft = 0;
                                AreaTop = AreaBottom - (AreaRight - AreaLeft) * hh / ww;
                            }
                            else if (AreaLeft > ActualWidth)
                            {
                                AreaLeft = (int)ActualWidth;
                                AreaTop = AreaBottom - (AreaRight - AreaLeft) * hh / ww;
                            }
                        }
                    }
                    else if (tempRect == Rect2)
                    {
                        // The top-right handle keeps the bottom-left corner fixed, so height
                        // changes through Top and width through Right.
                        if (Math.Abs(AreaRight - AreaLeft) * hh > Math.Abs(AreaBottom - AreaTop) * ww)
                        {
                            AreaTop = AreaBottom - (AreaRight - AreaLeft) * hh / ww;
                            if (AreaTop < 0)
                            {
                                AreaTop = 0;
                                AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                            }
                            else if (AreaTop > ActualHeight)
                            {
                                AreaTop = (int)ActualHeight;
                                AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                            }
                        }
                        else
                        {
                            AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                            if (AreaRight > ActualWidth)
                            {
                                AreaRight = (int)ActualWidth;
                                AreaTop = AreaBottom - (AreaRight - AreaLeft) * hh / ww;
                            }
                            else if (AreaRight < 0)
                            {
                                AreaRight = 0;
                                AreaTop = AreaBottom - (AreaRight - AreaLeft) * hh / ww;
                            }
                        }
                    }
                    else if (tempRect == Rect3)
                    {
                        // The bottom-left handle keeps the top-right corner fixed, so height
                        // changes through Bottom and width through Left.
                        if (Math.Abs(AreaRight - AreaLeft) * hh > Math.Abs(AreaBottom - AreaTop) * ww)
                        {
                            AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                            if (AreaBottom > ActualHeight)
                            {
                                AreaBottom = (int)ActualHeight;
                                AreaLeft = AreaRight - (AreaBottom - AreaTop) * ww / hh;
                            }
                            else if (AreaBottom < 0)
                            {
                                AreaBottom = 0;
                                AreaLeft = AreaRight - (AreaBottom - AreaTop) * ww / hh;
                            }
                        }
                        else
                        {
                            AreaLeft = AreaRight - (AreaBottom - AreaTop) * ww / hh;
                            if (AreaLeft < 0)
                            {
                                AreaLeft = 0;
                                AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                            }
                            else if (AreaLeft > ActualWidth)
                            {
                                AreaLeft = (int)ActualWidth;
                                AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                            }
                        }
                    }
                    else if (tempRect == Rect4)
                    {
                        // The bottom-right handle keeps the top-left corner fixed, so height
                        // changes through Bottom and width through Right.
                        if (Math.Abs(AreaRight - AreaLeft) * hh > Math.Abs(AreaBottom - AreaTop) * ww)
                        {
                            AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                            if (AreaBottom > ActualHeight)
                            {
                                AreaBottom = (int)ActualHeight;
                                AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                            }
                            else if (AreaBottom < 0)
                            {
                                AreaBottom = 0;
                                AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                            }
                        }
                        else
                        {
                            AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                            if (AreaRight > ActualWidth)
                            {
                                AreaRight = (int)ActualWidth;
                                AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                            }
                            else if (AreaRight < 0)
                            {
                                AreaRight = 0;
                                AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                            }
                        }
                    }
                    else if (tempRect == Grid1)
                    {
                        // Dragging the top strip sets the height, and the width follows by moving
                        // Right; if that passes the window edge, Right is clamped and Top is
                        // recomputed.
                        AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                        if (AreaRight > ActualWidth)
                        {
                            AreaRight = (int)ActualWidth;
                            AreaTop = AreaBottom - (AreaRight - AreaLeft) * hh / ww;
                        }
                        else if (AreaRight < 0)
                        {
                            AreaRight = 0;
                            AreaTop = AreaBottom - (AreaRight - AreaLeft) * hh / ww;
                        }
                    }
                    else if (tempRect == Grid2)
                    {
                        // Dragging the left strip sets the width, and the height follows by moving
                        // Bottom, with a clamp that recomputes Left.
                        AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                        if (AreaBottom > ActualHeight)
                        {
                            AreaBottom = (int)ActualHeight;
                            AreaLeft = AreaRight - (AreaBottom - AreaTop) * ww / hh;
                        }
                        else if (AreaBottom < 0)
                        {
                            AreaBottom = 0;
                            AreaLeft = AreaRight - (AreaBottom - AreaTop) * ww / hh;
                        }
                    }
                    else if (tempRect == Grid3)
                    {
                        // Dragging the right strip works like the left strip: the height follows
                        // through Bottom, and a clamp recomputes Right.
                        AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                        if (AreaBottom > ActualHeight)
                        {
                            AreaBottom = (int)ActualHeight;
                            AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                        }
                        else if (AreaBottom < 0)
                        {
                            AreaBottom = 0;
                            AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                        }
                    }
                    else if (tempRect == Grid4)
                    {
                        // Dragging the bottom strip sets the height, and the width follows through
                        // Right, with a clamp that recomputes Bottom.
                        AreaRight = AreaLeft + (AreaBottom - AreaTop) * ww / hh;
                        if (AreaRight > ActualWidth)
                        {
                            AreaRight = (int)ActualWidth;
                            AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                        }
                        else if (AreaRight < 0)
                        {
                            AreaRight = 0;
                            AreaBottom = AreaTop + (AreaRight - AreaLeft) * hh / ww;
                        }
                    }
                }

                // A dragged edge can pass the opposite one; swapping keeps Left at most Right and
                // Top at most Bottom for the widths and for GetScreenshot, while the saved edges
                // let a drag back undo the cross.
                if (AreaTop > AreaBottom)
                {
                    int tt = AreaTop;
                    AreaTop = AreaBottom;
                    AreaBottom = tt;
                }
                if (AreaLeft > AreaRight)
                {
                    int ll = AreaLeft;
                    AreaLeft = AreaRight;
                    AreaRight = ll;
                }
                updatePosition();
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult is only valid when the window was opened with ShowDialog; WPF
            // throws otherwise.
            DialogResult = true;
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void BtnFull_Click(object sender, RoutedEventArgs e)
        {
            // Selects the whole window and turns off any ratio, since the full window need not
            // match it.
            AreaLeft = 0;
            AreaRight = (int)(ActualWidth);
            AreaTop = 0;
            AreaBottom = (int)(ActualHeight);
            Btn4B3.IsChecked = false;
            Btn16B9.IsChecked = false;
            rectFlag = 0;
            updatePosition();
        }

        private void BtnDesk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the work area's width and height from the origin, clamped to the window; if
                // this throws, the empty catch keeps whatever was assigned and the code below
                // still runs.
                AreaLeft = 0;
                AreaTop = 0;
                AreaRight = (int)(SystemParameters.WorkArea.Width);
                AreaBottom = (int)(SystemParameters.WorkArea.Height);

                if (AreaRight > (int)(ActualWidth))
                {
                    AreaRight = (int)(ActualWidth);
                }
                if (AreaBottom > (int)(ActualHeight))
                {
                    AreaBottom = (int)(ActualHeight);
                }
            }
            catch (Exception)
            {

            }
            Btn4B3.IsChecked = false;
            Btn16B9.IsChecked = false;
            rectFlag = 0;
            updatePosition();
        }

        private void Btn16B9_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking the other ratio button keeps at most one ratio active.
            Btn4B3.IsChecked = false;
            if (true == Btn16B9.IsChecked)
            {
                if ((rectFlag == 1) || (rectFlag == 2))
                {
                    // With a flag of 1 or 2 the box resets to a centred 400 by 225.
                    AreaLeft = (int)(ActualWidth * 0.5 - 200);
                    AreaRight = AreaLeft + 400;
                    AreaTop = (int)(ActualHeight * 0.5 - 150);
                    AreaBottom = AreaTop + 225;
                }
                else
                {
                    // Otherwise the top-left corner and width are kept and the height follows,
                    // e.g. width 400 gives 225; if the bottom overflows, it is clamped and the
                    // width shrinks to match.
                    AreaBottom = AreaTop + (AreaRight - AreaLeft) * 9 / 16;
                    if (AreaBottom > ActualHeight)
                    {
                        AreaBottom = (int)ActualHeight;
                        AreaRight = AreaLeft + (AreaBottom - AreaTop) * 16 / 9;
                    }
                }
                rectFlag = 4;
            }
            else
            {
                // Unchecking returns to a free ratio without changing the box.
                rectFlag = 0;
            }
            updatePosition();
        }

        private void Btn4B3_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors Btn16B9_Click for 4:3, e.g. width 400 gives height 300, and the reset box is
            // 400 by 300.
            Btn16B9.IsChecked = false;
            if (true == Btn4B3.IsChecked)
            {
                if ((rectFlag == 1) || (rectFlag == 2))
                {
                    AreaLeft = (int)(ActualWidth * 0.5 - 200);
                    AreaRight = AreaLeft + 400;
                    AreaTop = (int)(ActualHeight * 0.5 - 150);
                    AreaBottom = AreaTop + 300;
                }
                else
                {
                    AreaBottom = AreaTop + (AreaRight - AreaLeft) * 3 / 4;
                    if (AreaBottom > ActualHeight)
                    {
                        AreaBottom = (int)ActualHeight;
                        AreaRight = AreaLeft + (AreaBottom - AreaTop) * 4 / 3;
                    }
                }
                rectFlag = 3;
            }
            else
            {
                rectFlag = 0;
            }
            updatePosition();
        }

        #region textbox control
        private void NameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // BtnOk is checked for null because this can run while the XAML is still loading,
            // before the button is assigned.
            if (string.IsNullOrWhiteSpace(FileNameTB.Text))
            {
                if (BtnOk != null)
                {
                    BtnOk.IsEnabled = false;
                }
            }
            else
            {
                /* 替换 */
                string sOld = FileNameTB.Text;
                string sNew;

                // These removals strip the characters Windows does not allow in file names, e.g.
                // "a:b" becomes "ab".
                sNew = sOld.Replace("\\", "");
                sNew = sNew.Replace("/", "");
                sNew = sNew.Replace(":", "");
                sNew = sNew.Replace("*", "");
                sNew = sNew.Replace("?", "");
                sNew = sNew.Replace("\"", "");
                sNew = sNew.Replace("<", "");
                sNew = sNew.Replace(">", "");
                sNew = sNew.Replace("|", "");

                // Text is written back only when something was removed; the write raises
                // TextChanged again, and that second pass finds nothing to strip, which ends the
                // loop.
                if (!FileNameTB.Text.Equals(sNew))
                {
                    FileNameTB.Text = sNew;
                    // The caret goes to the end because replacing the text would otherwise move
                    // it.
                    FileNameTB.SelectionStart = sNew.Length;
                }

                /* 更新 */
                if (BtnOk != null)
                {
                    // Checked again after stripping, since a name such as "::" becomes empty and
                    // must disable OK.
                    BtnOk.IsEnabled = !string.IsNullOrWhiteSpace(FileNameTB.Text);
                }
            }
        }

        #region textbox input control

        /// <summary>
        /// Empty handler; typed input passes through unchanged.
        /// </summary>
        private void FileNameTB_TextInput(object sender, TextCompositionEventArgs e)
        {
        }
        #endregion
        #endregion
    }
}
