/*
 * Places a small rotation handle for a drawing element at a point offset from the element's center
 * and turned by the element's rotation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace WindowsApplication1
{
	/// <summary>
	/// Rotation handle for a node (constrained rotation transformation)
	/// </summary>
	[Serializable]
	public class RotHandle: Handle
	{
		//constructor
        public RotHandle(Ele e, String o):base(e,o)
		{
		}

		//重定位
		public override void rePosition(Ele e)
		{
			float width;

			//水平长度
			float length = 0;
			// Half the width and height give the element's center relative to its top-left corner;
			// the rotated (0,-25) offset then moves the handle 25 units out from that center
			// before rotation.
			width = (e.getX1() - e.getX())/2;
			length = (e.getY1() - e.getY())/2;
			PointF p = new PointF(0,-25);

			p = rotatePoint(p, e.getRotation());

			width = width + p.X;
			length = length  + p.Y;

			// Subtracting 2 here and adding 5 for X1 and Y1 makes a 5-unit box roughly centered on
			// the computed point.
			X = e.getX() + (int)width - 2;
			Y = e.getY() + (int)length - 2;
			_rotation = e.getRotation();

			X1 = X + 5;
			Y1 = Y + 5;
		}



		public override void Draw(Graphics g, int dx, int dy, float zoom)
		{
			SolidBrush brush1 = new SolidBrush( System.Drawing.Color.Black);

			brush1.Color= Trasparency(Color.Black,80);

			Pen pen1 = new Pen(Color.White);

			Pen pen = new Pen(System.Drawing.Color.Red, 1.5f);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

			float width;
			//水平长度
			float length = 0;
			
			width = (X1 - X)/2;
			length = (Y1 - Y)/2;
			PointF p = new PointF(0,25);

			PointF p1 = rotatePoint(p, _rotation);

			p1.X += X;
			p1.Y += Y;

			pen.Dispose();
			brush1.Dispose();
			pen1.Dispose();
		}
	}
}
