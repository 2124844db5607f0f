/*
 * Models the right triangle formed by two points in screen coordinates, where Y grows downward and
 * angles run clockwise from straight up. Quadrant classifies the direction from p1 to p2, and the
 * leg properties use it to return non-negative lengths. Angle turns those lengths back into a
 * bearing, and the angle-based constructor does the reverse.
 */
using System;
using System.Drawing;

public class RightTriangle
{
	Point pf1;
	Point pf2;

	public float AdjacentLength
	{ 
		get
		{
			switch (Quadrant)
			{
				case 1:
					return p1.Y - p2.Y;
				case 2:
					return p2.X - p1.X;
				case 3:
					return p2.Y - p1.Y;
				case 4:
					return p1.X - p2.X;
				default:
					return 0;
			}
		}
	}
	public float Hypoteneuse
	{
		get
		{
			float b = this.AdjacentLength;
			float a = this.OppositeLength;

			float c = (float)Math.Sqrt(Math.Pow((double)b, 2) + Math.Pow((double)a, 2));
			return c;
		}
	}
	public float OppositeLength
	{ 
		get
		{
			switch (Quadrant)
			{
				case 1:
					return p2.X - p1.X;
				case 2:
					return p2.Y - p1.Y;
				case 3:
					return p1.X - p2.X; ;
				case 4:
					return p1.Y - p2.Y;
				default:
					return 0;
			}
		}
	}
	public Point p1 { get { return new Point(pf1.X, pf1.Y); } }
	public Point p2 { get { return new Point(pf2.X, pf2.Y); } }

	/// <summary>
	/// The four tests cover every pair of points, so 0 is never returned. Equal X counts as the
	/// right side and equal Y as the lower side, so coincident points land in quadrant 2.
	/// </summary>
	public int Quadrant
	{
		get
		{
			if (p1.X <= p2.X && p1.Y > p2.Y)
				return 1;
			if (p1.X <= p2.X && p1.Y <= p2.Y)
				return 2;
			if (p1.X > p2.X && p1.Y <= p2.Y)
				return 3;
			if (p1.X > p2.X && p1.Y > p2.Y)
				return 4;
			else
				return 0;
		}
	}

	public RightTriangle(Point pf1, Point pf2)
	{
		this.pf1 = pf1;
		this.pf2 = pf2;
	}

	/// <summary>
	/// Works as the inverse of Angle: 36.87 degrees with hyp 5 from (0,0) gives quadrant 1, a = 4,
	/// b = 3 and pf2 = (3,-4). Coordinates are truncated to int, and an angle outside 0 to 360
	/// leaves pf2 as the default (0,0).
	/// </summary>
	public RightTriangle(Point pf1, float angle, float hyp)
	{
		//angles are measured normal and clockwise from top
		float a, b;
		int quad = 0;

		this.pf1 = pf1;

		if (angle >= 0 & angle < 90)
		{
			quad = 1;
		}

		if (angle >= 90 & angle < 180)
		{
			quad = 2;
			angle = angle - 90;
		}

		if (angle >= 180 & angle < 270)
		{
			quad = 3;
			angle = angle - 180;
		}

		if (angle >= 270 & angle <= 360)
		{
			quad = 4;
			angle = angle - 270;
		}

		a = (float)(Math.Cos(RightTriangle.ToRadians(angle)) * hyp);
		b = (float)(Math.Sin(RightTriangle.ToRadians(angle)) * hyp);

		switch (quad)
		{
			case 1:
				this.pf2 = new Point((int)(pf1.X + b), (int)(pf1.Y - a));
				break;
			case 2:
				this.pf2 = new Point((int)(pf1.X + a), (int)(pf1.Y + b));
				break;
			case 3:
				this.pf2 = new Point((int)(pf1.X - b), (int)(pf1.Y + a));
				break;
			case 4:
				this.pf2 = new Point((int)(pf1.X - a), (int)(pf1.Y - b));
				break;
		}
	}

	/// <summary>
	/// Example: p1 (0,0) and p2 (3,-4) is quadrant 1 with adjacent 4, opposite 3 and hypotenuse 5,
	/// so Angle is asin(0.6), about 36.87 degrees, plus 0.
	/// </summary>
	public float Angle()
	{
		float hyp = this.Hypoteneuse;
		float opp = this.OppositeLength;
		float angleInRadians;
		int quad = 0;

		switch (this.Quadrant)
		{
            case 1:
                quad = 0;
                break;
            case 2:
                quad = 90;
                break;
            case 3:
                quad = 180;
                break;
            case 4:
                quad = 270;
                break;
        }

        // A zero opposite leg or hypotenuse gives just the quadrant base, for example 90 for
        // coincident points.
        if (hyp == 0 | opp == 0)
        {
            angleInRadians = 0;
        }
        else
        {
            angleInRadians = (float)Math.Asin(opp/hyp);
        }

        return RightTriangle.ToDegrees(angleInRadians) + quad;
	}

	public static float AngleRoundedTo360(float angle)
	{
		//angles are measured normal and clockwise from 0 to 360
		//rounds angle into the range 0 to 360

		while (angle < 0)
		{
			angle = angle + 360;
		}

		while (angle >= 360)
		{
			angle = angle - 360;
		}

		return angle;
	}

	/// <summary>
	/// Example: -160 first becomes 200 and then 20.
	/// </summary>
	public static float AngleRoundedTo90(float angle)
	{
		//angles are measured normal and clockwise from 0 to 360
		//rounds angle into the range 0 to 90

		angle = RightTriangle.AngleRoundedTo360(angle);

		while (angle < 0)
		{
			angle = angle + 90;
		}

		while (angle >= 90)
		{
			angle = angle - 90;
		}

		return angle;
	}

	/// <summary>
	/// Returns the degrees up to the next multiple of 90: 30 gives 60, and an exact multiple such
	/// as 90 gives a full 90.
	/// </summary>
	public static float RightAngleDifference(float angle)
	{
		float roundedAngle = RightTriangle.AngleRoundedTo360(angle);

		if (roundedAngle >= 0 && roundedAngle < 90)
			return 90f - roundedAngle;

		if (roundedAngle >= 90 && roundedAngle < 180)
			return 180f - roundedAngle;

		if (roundedAngle >= 180 && roundedAngle < 270)
			return 270f - roundedAngle;

		if (roundedAngle >= 270 && roundedAngle < 360)
			return 360f - roundedAngle;

		return 0f;
	}

	public static float ToDegrees(float radians)
	{
		float degrees = (float)(radians * (180.0 / Math.PI));

		return degrees;
	}

	public static float ToRadians(float degrees)
	{
		float radians = (float)(degrees * (Math.PI / 180));

		return radians;
	}


}
