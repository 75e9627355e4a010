namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
	/// <summary>
	/// Point in a 2D coordinate system (X,Y).
	/// </summary>
	public class Point
	{
	

		/// <summary>
		/// Coordinates are mutable and used in Equals and GetHashCode, so a Point must not change
		/// while it is a key in a hashed collection.
		/// </summary>
		private int m_X;
		private int m_Y;

        /// <summary>
        /// Constructor
        /// </summary>
		public Point()
		{
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x">x-coordinate</param>
        /// <param name="y">y-coordinate</param>
		public Point(int x , int y)
		{
			m_X = x;
			m_Y = y;
		}

        /// <summary>
        /// Get/Set x-coordinate
        /// </summary>
		public int X
		{
			get
			{
				return m_X;
			}

			set
			{
				m_X = value;
			}
		}

        /// <summary>
        /// Get/Set y-coordinate
        /// </summary>
		public int Y
		{
			get
			{
				return m_Y;
			}

			set
			{
				m_Y = value;
			}
		}


        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null or non-Point argument is not equal.
            Point point = obj as Point;
            if (point == null)
                return false;
            return point.X == X && point.Y == Y;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // XOR makes (a,b) and (b,a) collide, e.g. (3,5) and (5,3).
            return m_X.GetHashCode() ^ m_Y.GetHashCode();
        }				


	}
}
