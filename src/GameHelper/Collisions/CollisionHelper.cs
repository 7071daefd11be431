/*
 * Tests overlap between collision shapes, each of which can chain further shapes through next.
 * IsHit returns true when any checked pair from the two chains matches, trying b's chain first and
 * then a's. Shapes with IsToCheck false are skipped, but the shapes chained after them are still
 * tested. Each shape sits at its own position plus its Owner's position, or the origin when there
 * is no owner. Pairs such as rect with circle, rect with segment, or two segments count as no hit.
 */
using System;
using System.Windows;

namespace GameHelper.Collisions
{
	/// <summary>
	/// Collision Helper
	/// </summary>
	public class CollisionHelper
	{
		public static bool IsHit(Collision a, Collision b)
		{
			bool is_hit = false;

			//どちらかがNull
			if (a == null || b == null)
			{
				return false;
			}

			//当たり判定を行わない
			if (a.IsToCheck == false || b.IsToCheck == false)
			{
				// A skipped pair still lets the chains be tested: b.next is tried against a, then
				// a.next against b.
				return (b.next != null && IsHit(a, b.next)) || (a.next != null && IsHit(a.next, b));
			}



			//当たり判定処理
			if (a is CollisionCircle && b is CollisionCircle)
			{
				is_hit = IsHitCircles((CollisionCircle)a, (CollisionCircle)b);
			}
			else if (a is CollisionRect && b is CollisionRect)
			{
				is_hit = IsHitRect((CollisionRect)a, (CollisionRect)b);
			}
			else if (a is CollisionCircle && b is CollisionSegment)
			{
				is_hit = IsHitSegmentCircle(a as CollisionCircle, b as CollisionSegment);
			}
			else if (b is CollisionCircle && a is CollisionSegment)
			{
				// The argument order is swapped so the circle is always passed first.
				is_hit = IsHitSegmentCircle(b as CollisionCircle, a as CollisionSegment);
			}
			//判定を他テーブルにまわす
			if (b.next != null && is_hit == false)
			{
				is_hit = IsHit(a, b.next);
			}

			//連鎖判定(a列を次の判定へ送る
			if (is_hit == false && a.next != null)
			{
				is_hit = IsHit(a.next, b);
			}


			return is_hit;
		}

		/// <summary>
		/// 円の当たり判定
		/// </summary>
		public static bool IsHitCircles(CollisionCircle a, CollisionCircle b)
		{
			//位置設定
			Point sapoint = new Point(0, 0);
			if (a.Owner != null)
			{
				sapoint = a.Owner.position;
			}
			Point sbpoint = new Point(0, 0);
			if (b.Owner != null)
			{
				sbpoint = b.Owner.position;
			}

			double r = a.radius + b.radius;
			double dx = (a.position.X + sapoint.X) - (b.position.X + sbpoint.X);
			double dy = (a.position.Y + sapoint.Y) - (b.position.Y + sbpoint.Y);

			// This early exit only catches positive gaps larger than r. Negative gaps fall through
			// to the squared-distance test, which decides them.
			if ((dx > r) || (dy > r))
			{
				return false;
			}

			// Example: with r = 7, dx 4 and dy 5 give 41 <= 49, a hit, while dx 5 and dy 5 give
			// 50, no hit.
			if ((dx * dx + dy * dy) <= r * r)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 四角の当たり判定
		/// </summary>
		public static bool IsHitRect(CollisionRect a, CollisionRect b)
		{
			//位置設定
			Point sapoint = new Point(0, 0);
			if (a.Owner != null)
			{
				sapoint = a.Owner.position;
			}
			Point sbpoint = new Point(0, 0);
			if (b.Owner != null)
			{
				sbpoint = b.Owner.position;
			}

			double aox = sapoint.X + a.position.X;
			double box = sbpoint.X + b.position.X;
			double aoy = sapoint.Y + a.position.Y;
			double boy = sbpoint.Y + b.position.Y;

			double ax1 = aox + a.indexX;
			double ax2 = aox + a.indexX + a.width;
			double bx1 = box + b.indexX;
			double bx2 = box + b.indexX + b.width;

			double ay1 = aoy + a.indexY;
			double ay2 = aoy + a.indexY + a.height;
			double by1 = boy + b.indexY;
			double by2 = boy + b.indexY + b.height;
			// Strict comparisons mean touching edges do not count: a spanning 0–10 and b spanning
			// 10–20 fail 10 > 10.
			if ((ax1 < (bx2)) && (ax2 > (bx1)) && (ay1 < (by2)) && (ay2 > (by1)))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 線分と円の当たり判定。
		/// </summary>
		public static bool IsHitSegmentCircle(CollisionCircle cir, CollisionSegment seg)
		{
			//位置設定
			Point cirownerpos = new Point(0, 0);
			if (cir.Owner != null)
			{
				cirownerpos = cir.Owner.position;
			}

			double cx = cirownerpos.X + cir.position.X;
			double cy = cirownerpos.Y + cir.position.Y;
			double L;

			Point start, end;
			seg.GetEdgePoints(out start, out end);

			//どのように選点を算出しても良い。ここではベクトルの内積法で
			double bx = end.X - start.X;
			double by = end.Y - start.Y;

			double ax = start.X - cx;
			double ay = start.Y - cy;
			double vab = bx * bx + by * by;
			if (vab == 0)
			{	//線分の長さ0
				L = Math.Sqrt(ax * ax + ay * ay);  //点と点なので距離を算出
			}
			else
			{
				double vba = bx * ax + by * ay;
				// t locates the point on the segment nearest the circle centre, clamped to the
				// endpoints. Example: segment (0,0)–(10,0) and centre (4,3) give t = 40/100 = 0.4,
				// point (4,0) and L = 3.
				double t = -(vba / vab);
				if (t < 0) t = 0;
				if (t > 1) t = 1;

				double ex = t * bx + start.X;
				double ey = t * by + start.Y;
				L = Math.Sqrt((ex - cx) * (ex - cx) + (ey - cy) * (ey - cy));
			}
			// The segment's width thickens it, so a hit needs the distance to be at most the
			// radius plus the width.
			if (L <= cir.radius + seg.width)
			{
				return true;
			}
			return false;
		}
	}
}
