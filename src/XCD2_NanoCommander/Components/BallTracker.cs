/*
 * Draws a circular target fitted to the control's square: a dashed crosshair, four concentric
 * rings, two axis captions and a red ball that the user drags with the left mouse button. OnResize
 * sets the size and recentres the ball, the mouse handlers move it through UpdateBallPos, and
 * OnPaint redraws from the shared position and radius fields. Each move reports the ball as a
 * PointF scaled to -1..1 through OnPositionChanged, and releasing the button snaps the ball back
 * to the centre.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XCD2_NanoCommander.Components
{
    public class BallTracker : UserControl
    {
        /// <summary>
        /// Ball centre in client pixels. It stores the raw mouse point, so it can lie outside the
        /// circle even though the reported value is clamped.
        /// </summary>
        Point FBallPosition;

        int FBallSize = 10;
        /// <summary>
        /// Set by a left press and cleared on release; mouse moves drag the ball only while it is
        /// set.
        /// </summary>
        bool FBallGrabbed = false;

        /// <summary>
        /// Side of the largest square that fits the client area, less one pixel, so the outer ring,
        /// drawn from 0 to FDiameter, stays inside the client area.
        /// </summary>
        int FDiameter;
        int FRadius;

        public delegate void PositionChangedEventHandler(object sender, PointF e);
        public event PositionChangedEventHandler OnPositionChanged;

        string FCaptionX = "Pan";
        string FCaptionY = "Tilt";

        public BallTracker()
        {
            InitializeComponent();

            // User painting with double buffering, together with the empty OnPaintBackground,
            // leaves OnPaint to fill every pixel, which avoids flicker while dragging.
            this.SetStyle(ControlStyles.UserPaint |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.DoubleBuffer, true);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Example: a 101 x 80 client area gives FDiameter 79 and FRadius 39, and the ball
            // returns to (39, 39).
            if (ClientRectangle.Width < ClientRectangle.Height)
                FDiameter = ClientRectangle.Width - 1;
            else
                FDiameter = ClientRectangle.Height - 1;

            FRadius = FDiameter / 2;
            FBallPosition.X = FRadius;
            FBallPosition.Y = FRadius;
        }

        protected override void OnPaint(PaintEventArgs pe) {
            Graphics g = pe.Graphics;
            Rectangle circleRect = ClientRectangle;

            // The background is filled here with the parent's colour because OnPaintBackground
            // does nothing.
            using (SolidBrush back = new SolidBrush(Parent.BackColor))
                g.FillRectangle(back, ClientRectangle);

            circleRect.Width = FDiameter;
            circleRect.Height = FDiameter;


            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (Pen P = new Pen(Color.Green))
            using (Pen ring = new Pen(Color.Blue, 1))
            using (StringFormat SF = new StringFormat(StringFormatFlags.DirectionVertical))
            using (SolidBrush ball = new SolidBrush(Color.Red))
            {
                P.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                P.DashPattern = new float[] { 4, 2, 1, 3 };
                g.DrawLine(P, new Point(0, FRadius), new Point(FDiameter, FRadius));
                g.DrawLine(P, new Point(FRadius, 0), new Point(FRadius, FDiameter));

                // Each pass shrinks the rectangle by an eighth of the diameter on every side. For
                // FDiameter 80 the rings are 80, 60, 40 and 20 pixels wide, all centred.
                for (int I = 0; I < 4; I++)
                {
                    g.DrawEllipse(ring, circleRect);
                    circleRect.X += FDiameter / 8;
                    circleRect.Y += FDiameter / 8;
                    circleRect.Width -= FDiameter / 4;
                    circleRect.Height -= FDiameter / 4;
                }

                Font F = this.Font;
                SizeF SZ = g.MeasureString(FCaptionX, F);
                g.DrawString(FCaptionX, F, Brushes.Black, 0, FRadius - SZ.Height + SZ.Height / 6);
                SZ = g.MeasureString(FCaptionY, F);
                g.DrawString(FCaptionY, F, Brushes.Black, FRadius - SZ.Width / 8, 0, SF);

                g.FillEllipse(ball, new Rectangle(FBallPosition.X - FBallSize / 2, FBallPosition.Y - FBallSize / 2, FBallSize, FBallSize));
            }
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                FBallGrabbed = true;
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                FBallGrabbed = false;
                UpdateBallPos(FRadius, FRadius);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (FBallGrabbed)
                UpdateBallPos(e.X, e.Y);
        }

        private void UpdateBallPos(int X, int Y) {
            // Maps pixels to -1..1 with Y inverted so that up is positive. Example: with FRadius
            // 40, point (60, 10) gives (0.5, 0.75), and point (100, 40) gives 1.5 for X, clamped
            // to (1, 0).
            float NewX = (float)(X - FRadius) / FRadius;
            float NewY = (float)(FRadius - Y) / FRadius;
            if (NewX > 1.0f)
                NewX = 1.0f;
            if (NewX < -1.0f)
                NewX = -1.0f;
            if (NewY > 1.0f)
                NewY = 1.0f;
            if (NewY < -1.0f)
                NewY = -1.0f;

            // The event fires only when the pixel position changes. Repeated moves to the same
            // point, or a release with the ball already centred, raise nothing.
            if (X != FBallPosition.X || Y != FBallPosition.Y) {
                FBallPosition.X = X;
                FBallPosition.Y = Y;
                this.Invalidate();
                if (OnPositionChanged != null) 
                    OnPositionChanged(this, new PointF(NewX, NewY));
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
