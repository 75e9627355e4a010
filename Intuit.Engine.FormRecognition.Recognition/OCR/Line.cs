using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
	/// <summary>
	/// Summary description for Line.
	/// </summary>
	public class Line
	{
		/// <summary>
		/// These Point instances are handed out by StartPoint and EndPoint, so endpoint snapping
		/// moves the line itself.
		/// </summary>
		private Point m_P1;
		private Point m_P2;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x1">x-coordinate of start point</param>
        /// <param name="y1">y-coordinate of start point</param>
        /// <param name="x2">x-coordinate of end point</param>
        /// <param name="y2">y-coordinate of end point</param>
		public Line(int x1, int y1, int x2, int y2)
		{
			m_P1 = new Point(x1, y1);
			m_P2 = new Point(x2, y2);
		}

		/// <summary>
		/// Get/Set x-coordinate of start point
		/// </summary>
		public int X1
		{
			get
			{
				return m_P1.X;
			}
			
			set
			{
				m_P1.X = value;
			}
		}

		/// <summary>
		/// Get/Set x-coordinate of end point
		/// </summary>
		public int X2
		{
			get
			{
				return m_P2.X;
			}

			set
			{
				m_P2.X = value;
			}
		}

		/// <summary>
		/// Get/Set y-coordinate of start point
		/// </summary>
		public int Y1
		{
			get
			{
				return m_P1.Y;
			}

			set
			{
				m_P1.Y = value;
			}
		}

		/// <summary>
		/// Get/Set y-coordinate of end point
		/// </summary>
		public int Y2
		{
			get
			{
				return m_P2.Y;
			}

			set
			{
				m_P2.Y = value;
			}
		}

		/// <summary>
		/// Get start point
		/// </summary>
		public Point StartPoint
		{
			get
			{
				return m_P1;
			}
		}

		/// <summary>
		/// Get end point
		/// </summary>
		public Point EndPoint
		{
			get
			{
				return m_P2;
			}
		}

        /// <summary>
        /// Get the distance between start and end points.
        /// </summary>
        public int Distance
        {
            get
            {
                // Euclidean length rounded to the nearest int, e.g. (0,0)-(3,4) gives 5.
                double x = X2 - X1;
                double y = Y2 - Y1;
                x *= x;
                y *= y;
                double d = Math.Sqrt(x + y);
                // Convert.ToInt32 rounds halves to even, so 2.5 becomes 2.
                return Convert.ToInt32(d);
            }
        }
	}
}
