/*
 * Renders a RectangleFixer's results onto a white bitmap of the page size and saves it. Lines are
 * drawn as 30-pixel light blue strokes and every point in NewPoints as a red circle labelled with
 * its coordinates. Each valid rectangle is drawn as a black outline numbered from 1. The fixer
 * must already have run Fix, because its lists are read directly.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
	/// <summary>
	/// Summary description for ZoneMakerDebugImage.
	/// </summary>
	public class ZoneMakerDebugImage
	{
		private RectangleFixer mRectFixer;
		private int mWidth;
		private int mHeight;

		public ZoneMakerDebugImage(RectangleFixer rectFixer, int width, int height)
		{
			mRectFixer = rectFixer;
			mWidth = width;
			mHeight = height;
		}

		public void Save(string filename)
		{
			// The bitmap is disposed once it has been saved, so only the file remains.
			using (Bitmap bitmap = CreateBitmap())
				bitmap.Save(filename);
		}

		private Bitmap CreateBitmap()
		{
			Bitmap bitmap = new Bitmap(mWidth, mHeight, PixelFormat.Format32bppArgb);

			Graphics g = Graphics.FromImage(bitmap);
			Brush b = new SolidBrush(Color.White);

			g.FillRectangle(b, 0, 0, mWidth, mHeight);

			Pen p = new Pen(Color.LightBlue);
			p.Width = 30;
			
			foreach (Line line in mRectFixer.Lines)
			{
				g.DrawLine(p, line.X1, line.Y1, line.X2, line.Y2);
			}

			p.Dispose();
			p = new Pen(Color.Red);
			p.Width = 10;

			Font f = new Font("Arial", 25);
			b.Dispose();
			b = new SolidBrush(Color.Black);

			foreach (Point point in mRectFixer.NewPoints)
			{
				// A 50x50 bounding box offset by 25 centres the circle on the point.
				g.DrawEllipse(p, point.X-25, point.Y-25, 50, 50);
				g.DrawString("" + point.X + ", " + point.Y, f, b, point.X, point.Y);
			}

			p.Width = 2;
			p.Color = Color.Black;
			
			int count = 1;
			
			f.Dispose();
			f = new Font("Arial", 30, FontStyle.Bold);

			foreach (Rektangle rectangle in mRectFixer.ValidRectangles)
			{
				// Adding 1 makes the outline cover the X2 and Y2 pixels: X1=10 and X2=20 give a
				// width of 11.
				g.DrawRectangle(p, rectangle.X1, rectangle.Y1, rectangle.X2 - rectangle.X1 + 1, rectangle.Y2 - rectangle.Y1 + 1);
				// The number is placed 50 pixels inside the rectangle's top-left corner.
				g.DrawString("" + count, f, b, rectangle.X1 + 50, rectangle.Y1 + 50);
				count++;
			}

			g.Dispose();
			p.Dispose();
			b.Dispose();
			f.Dispose();
			return bitmap;
		}
	}
}
