/*
 * Turns a list of line segments into rectangles by snapping nearly aligned endpoints together,
 * adding intersection points and walking closed loops of connected points. Fix runs the whole
 * pipeline in a required order: collect endpoints, snap them by Y and then by X, drop short lines,
 * add pairwise intersections, snap the combined points again, trace rectangles, and keep only
 * those that contain no other. Endpoints are the same Point objects the Line instances own, so
 * snapping moves the lines themselves. The Points, NewPoints, Lines and ValidRectangles properties
 * are populated only after Fix has run.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
	/// <summary>
	/// Summary description for RectangleFixer.
	/// </summary>
	public class RectangleFixer
	{
        /// <summary>
        /// Endpoints of every line, two per line; these are the lines' own Point objects, not
        /// copies.
        /// </summary>
        private ArrayList m_Points;
        /// <summary>
        /// Deduplicated intersection points plus each endpoint not equal to one already present;
        /// the rectangle search walks only this list.
        /// </summary>
        private ArrayList m_NewPoints;
		/// <summary>
		/// The caller's list itself, so lines removed by CleanupSmallLines disappear from the
		/// caller's list as well.
		/// </summary>
		private ArrayList m_Lines;
		/// <summary>
		/// Every closed loop found, including loops that enclose smaller ones.
		/// </summary>
		private ArrayList m_Rectangles;
        private ArrayList m_ValidRectangles;

        /// <summary>
        /// Snapping has to come before CleanupSmallLines because it changes line lengths, and the
        /// second sweep is needed because GetPossiblePoints matches X and Y exactly. Each call
        /// rebuilds all lists, so repeated calls do not accumulate results.
        /// </summary>
        public ArrayList Fix(ArrayList lines)
        {
            m_Lines = lines;

            m_NewPoints = new ArrayList();
            m_Rectangles = new ArrayList();

            Initialize();

            // Handle horizontal lines that are sligtly off and join them
            EndpointSweep(new HorizontalComparer(), m_Points);

            // Handle vertical lines that are sligtly off and join them
            EndpointSweep(new VerticalComparer(), m_Points);

            CleanupSmallLines();

            FindAdditionalPoints();

            EndpointSweep(new HorizontalComparer(), m_NewPoints);
            EndpointSweep(new VerticalComparer(), m_NewPoints);

            DiscoverRectangles();

            m_ValidRectangles = RemoveInvalidRectangles();

            return m_ValidRectangles;

            
        }

        public ArrayList NewPoints
        {
            get { return m_NewPoints; }
        }

		public ArrayList Lines
		{
			get { return m_Lines; }
		}

        public ArrayList ValidRectangles
        {
            get { return m_ValidRectangles; }
        }
		
        /// <summary>
        /// Drops any rectangle that encloses another distinct rectangle object, keeping the
        /// innermost cells. Two distinct rectangles with equal coordinates each enclose the other,
        /// so both are dropped.
        /// </summary>
        private ArrayList RemoveInvalidRectangles()
        {
            ArrayList validRectangles = new ArrayList();

            foreach (Rektangle first in m_Rectangles)
            {
                bool valid = true;
                foreach (Rektangle other in m_Rectangles)
                {
                    // The bounds are inclusive: first (0,0,100,100) encloses other (0,0,50,100),
                    // so first is rejected.
                    if (first != other &&
                        other.X1 >= first.X1 &&
                        other.X2 <= first.X2 &&
                        other.Y1 >= first.Y1 &&
                        other.Y2 <= first.Y2)
                    {
                        valid = false;
                        break;
                    }
                }
                if (valid)
                {
                    validRectangles.Add(first);
                }
            }

            return validRectangles;
        }

		private void FindAdditionalPoints()
		{
			ArrayList intersections = new ArrayList();
			// first find all possible intersection points
			foreach (Line first in m_Lines)
			{
				foreach (Line second in m_Lines)
				{
					// Pairs are compared by reference and each unordered pair is visited twice;
					// the Equals check below discards the repeat.
					if (first != second)
					{
						Point intersection = GetIntersectionPoint(first, second);

						if (intersection != null)
						{
							bool found = false;

                            foreach (Point other in intersections)
							{
                                if (intersection.Equals(other))
                                {
                                    found = true;
                                    break;
                                }
							}

							if (!found)
							{
								intersections.Add(intersection);
							}
						}
					}
				}
			}

			// make sure points that we found is now added to the new points array
			foreach (Point intersection in intersections)
			{
                m_NewPoints.Add(intersection);
			}

			// make sure the old points are added to the new points array
            foreach (Point point in m_Points)
            {
                // Endpoints that coincide with an intersection are skipped, so a corner shared by
                // two lines appears only once.
                bool found = false;
                foreach (Point newPoint in m_NewPoints)
                {
                    if (point.Equals(newPoint))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
					m_NewPoints.Add(point);
                }
            }
		}

		/// <summary>
		/// Parametric segment intersection: s is the position along line2 and t the position along
		/// line1, and both must lie in [0,1]. For (0,0)-(10,0) and (5,-5)-(5,5), denom is 100, s
		/// and t are both 0.5, and the result is (5,0). A zero denominator (parallel or collinear
		/// segments) returns null. Touching endpoints count as intersections.
		/// </summary>
		public Point Intersection(Line line1, Line line2)
		{
			double p0_x = line1.X1;
			double p0_y = line1.Y1;
			double p1_x = line1.X2;
			double p1_y = line1.Y2;

			double p2_x = line2.X1;
			double p2_y = line2.Y1;
			double p3_x = line2.X2;
			double p3_y = line2.Y2;

			double s1_x;
			double s1_y; 
			double s2_x; 
			double s2_y;
			double s, t;
			
			s1_x = p1_x - p0_x;     s1_y = p1_y - p0_y;
			s2_x = p3_x - p2_x;     s2_y = p3_y - p2_y;

			double denom = (-s2_x * s1_y + s1_x * s2_y);

			if (denom != 0)
			{
				s = (-s1_y * (p0_x - p2_x) + s1_x * (p0_y - p2_y)) / denom;
				if (s >= 0.0 && s <= 1.0)
				{
					t = ( s2_x * (p0_y - p2_y) - s2_y * (p0_x - p2_x)) / denom;
					if (t >= 0.0 && t <= 1.0)
					{
						double x = p0_x + (t * s1_x);
						double y = p0_y + (t * s1_y);

						// Convert.ToInt32 rounds to the nearest integer, with ties going to even,
						// so 2.5 becomes 2.
						return new Point(Convert.ToInt32(x), Convert.ToInt32(y));
					}
				}
			}

			return null;
		}

		private Point GetIntersectionPoint(Line line1, Line line2)
		{
			return Intersection(line1, line2);
		}

        public ArrayList Points
        {
            get {return m_Points;}
        }

        private void CleanupSmallLines()
        {
            ArrayList smallLines = new ArrayList();

            foreach (Line line in m_Lines)
            {
                // Distance is rounded first: (0,0)-(60,40) measures 72.1, becomes 72, and is
                // removed.
                if (line.Distance < 75)
                {
                    smallLines.Add(line);
                }
            }

            foreach (Line line in smallLines)
            {
                m_Lines.Remove(line);
                // ArrayList.Remove matches by Equals, so it removes the first point with equal
                // coordinates, which may belong to another line.
                m_Points.Remove(line.StartPoint);
                m_Points.Remove(line.EndPoint);
            }
        }

        private void Initialize()
        {
			m_Points = new ArrayList();

            foreach (Line line in m_Lines)
            {
                m_Points.Add(line.StartPoint);
                m_Points.Add(line.EndPoint);
            }
        }

        /// <summary>
        /// Sorts with the comparer and groups runs of points whose coordinate differs from the
        /// previous point by less than 10; each group is then set to its average. The comparison is
        /// made against the neighbour rather than the first point of the group, so Y values 0, 8
        /// and 16 chain into one group averaged to 8.
        /// </summary>
        private void EndpointSweep(IPointComparer comparer, ArrayList points)
        {
            ArrayList adjustGroup = new ArrayList();
            points.Sort(comparer);

            Point prev = null;
            foreach (Point current in points)
            {
                if (prev == null)
                {
                    // first point
                    adjustGroup.Add(current);
                    prev = current;
                }
                else
                {
                    if (comparer.ShouldAdjust(current, prev))
                    {
                        adjustGroup.Add(current);
                    }
                    else
                    {
                        // the current point does not need to be adjusted
                        // so adjust the previous batch of points and
                        // start a new batch.
                        AdjustPoints(adjustGroup, comparer);
                        adjustGroup.Clear();
                        adjustGroup.Add(current);
                    }
                    prev = current;
                }

            }

            // adjust the last set.
            AdjustPoints(adjustGroup, comparer);
        }

        private static void AdjustPoints(ArrayList adjustGroup, IPointComparer comparer)
        {
            if (adjustGroup.Count == 0)
            {
                return;
            }

            int sum = 0;
            // calculate average sum
            foreach (Point p in adjustGroup)
            {
                sum += comparer.GetAvgPoint(p);
            }

            // Integer division truncates, so Y values 100 and 105 both become 102.
            int average = sum / adjustGroup.Count;
            
            // set all values to the average
            foreach (Point p in adjustGroup)
            {
                comparer.SetAvgPoint(p, average);
            }
        }
        
        /// <summary>
        /// After sorting by Y and then X, every point is tried as the starting corner of a
        /// rectangle, beginning with a move to the Right.
        /// </summary>
        private void DiscoverRectangles()
        {
            m_NewPoints.Sort(new PointSorter());
            foreach (Point p in m_NewPoints)
            {
                FindRectangle(p, -1, -1, p, ScanDirection.Right);
            }
        }

        /// <summary>
        /// Depth-first walk from point in one direction, then turning through the later directions.
        /// For corners A(0,0), B(100,0), C(100,100) and D(0,100): A goes Right to B, B goes Down to
        /// C and x,y becomes (100,0), C goes Left to D and x,y becomes (100,100), D goes Up and
        /// reaches A, which records Rektangle(0,0,100,100).
        /// </summary>
        private void FindRectangle(Point startPoint, int x, int y, Point point, ScanDirection direction)
        {
            if (direction == ScanDirection.Done)
            {
                return;
            }

            ArrayList possiblePoints = GetPossiblePoints(startPoint, point, direction);

            if (possiblePoints.Count > 0)
            {
                ArrayList connectedLines = new ArrayList();

                // get the closest point
                IEnumerator ie = possiblePoints.GetEnumerator();
                // Only the nearest candidate in this direction is tried; points further away are
                // ignored.
                ie.MoveNext();
                Point testPoint = ie.Current as Point;

                // determine whether they're connected
                FindConnectedLines(connectedLines, point, testPoint);
                bool connected = false;
                if (connectedLines.Count > 0)
                {
                    connected = true;
                }

                if (connected)
                {
                    // Keeps the largest corner visited so far. The initial -1,-1 lets the start
                    // point set it on the first step.
                    if (point.X >= x && point.Y >= y)
                    {
                        x = point.X;
                        y = point.Y;
                    }

                    if (testPoint.Equals(startPoint))
                    {
                        // A loop with zero width or zero height is not recorded.
                        if (startPoint.X == x)
                        {
                            return;
                        }
                        if (startPoint.Y == y)
                        {
                            return;
                        }
                        Rektangle r = new Rektangle(startPoint.X,
                            startPoint.Y, x, y);
                        m_Rectangles.Add(r);
                        return;
                    }
                    FindRectangle(startPoint, x, y, testPoint, direction);
                }
            }

            // cycle to the next direction.
            for (direction++; direction != ScanDirection.Done; direction++)
            {
                // At the start point no turn is taken, so Right is the only direction tried from
                // it.
                if (startPoint.Equals(point))
                {
                    return;
                }
                // Turning Left on the start point's row would retrace the top edge.
                if (direction == ScanDirection.Left && point.Y == startPoint.Y)
                {
                    return;
                }
				// Turning Up is allowed only in the start point's column, where the loop can
				// close.
				if (direction == ScanDirection.Up && point.X != startPoint.X)
				{
					return;
				}
                FindRectangle(startPoint, x, y, point, direction);
            }
        }

        private void FindConnectedLines(ArrayList connectedLines, Point point, Point testPoint)
        {
            connectedLines.Clear();
            foreach (Line line in m_Lines)
            {
                // A zero cross product means point lies on the infinite line through the segment's
                // endpoints.
                if (line.StartPoint.X * ( point.Y - line.EndPoint.Y ) +
                    line.EndPoint.X * ( line.StartPoint.Y - point.Y ) +
                    point.X * ( line.EndPoint.Y - line.StartPoint.Y ) == 0)
                {
                    // Both points must fall inside the segment's range. This only succeeds when
                    // the start coordinates are not greater than the end coordinates.
                    if (point.X >= line.StartPoint.X &&
                        point.X <= line.EndPoint.X &&
                        point.Y >= line.StartPoint.Y &&
                        point.Y <= line.EndPoint.Y &&
                        testPoint.X >= line.StartPoint.X &&
                        testPoint.X <= line.EndPoint.X &&
                        testPoint.Y >= line.StartPoint.Y &&
                        testPoint.Y <= line.EndPoint.Y
                        )
                    {
                        connectedLines.Add(line);
                    }
                }
            }        
        }

        private ArrayList GetPossiblePoints(Point startPoint, Point point, ScanDirection direction)
        {
            ArrayList possiblePoints = new ArrayList();
            foreach (Point p in m_NewPoints)
            {
                switch(direction)
                {
                    case ScanDirection.Right:
                        // go forwards
                        if (p.X > point.X && p.Y == point.Y)
                        {
                            possiblePoints.Add(p);
                        }
                        break;
                    case ScanDirection.Down:
                        // go down
                        if (p.Y > point.Y && p.X == point.X)
                        {
                            possiblePoints.Add(p);
                        }
                        break;
                    // Moves Left and Up are bounded by the start point, so the walk cannot pass
                    // beyond the loop's origin.
                    case ScanDirection.Left:
                        // go backwards
                        if (p.X < point.X && p.Y == point.Y && p.X >= startPoint.X)
                        {
                            possiblePoints.Add(p);
                        }
                        break;
                    case ScanDirection.Up:
                        // go up
                        if (p.Y < point.Y && p.X == point.X && p.Y >= startPoint.Y)
                        {
                            possiblePoints.Add(p);
                        }
                        break;
                }
            }
            // Sorted so that the nearest point in the scan direction comes first.
            possiblePoints.Sort(new PossiblePointSorter(direction));
            return possiblePoints;
        }
	}
}
