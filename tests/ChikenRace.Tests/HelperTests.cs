/*
 * Checks the stage file as StageData reads it, and CollisionHelper.IsHit on circles, rectangles
 * and segments. The hit tests use small shapes whose distances can be worked out by hand, and also
 * cover chains joined through next, the IsToCheck flag and null arguments.
 */
using System.Windows;
using ChikenRace.Def;
using GameHelper.Collisions;
using Xunit;
using Object = GameHelper.Model.Object;

namespace ChikenRace.Tests
{
	public class HelperTests
	{
		[Fact]
		public void StageDataReadsTheStagesOfTheFile()
		{
			// The file holds two stages: the first has two entries, and the second has one.
			Assert.Equal(2, StageData.Stagedatas.Count);
			Assert.Equal(2, StageData.Stagedatas[0].data.Count);
			Data second = StageData.Stagedatas[0].data[1];
			Assert.Equal((YukkuriType.aa, 420.0, 300.0), (second.type, second.x, second.y));
			Assert.Single(StageData.Stagedatas[1].data);
		}

		/// <summary>
		/// The owner is optional; the expectations below show a shape's position is taken from its
		/// owner when it has one.
		/// </summary>
		static CollisionCircle Circle(double x, double y, double radius, Object owner = null)
		{
			return new CollisionCircle(owner) { position = new Point(x, y), radius = radius };
		}

		static CollisionRect Rect(double x, double y, double width, double height)
		{
			return new CollisionRect(null) { position = new Point(x, y), width = width, height = height };
		}

		[Fact]
		public void CirclesHitOnlyWhenTheyOverlap()
		{
			var owner = new Object { position = new Point(100, 0) };
			// With its owner at (100, 0), the first circle sits at (100, 0), 8 from the other
			// circle. That is less than the radii's sum of 10, so they hit.
			Assert.True(CollisionHelper.IsHit(Circle(0, 0, 5, owner), Circle(108, 0, 5)));
			// 11 apart is more than 10, which misses, in either argument order.
			Assert.False(CollisionHelper.IsHit(Circle(0, 0, 5), Circle(11, 0, 5)));
			Assert.False(CollisionHelper.IsHit(Circle(11, 0, 5), Circle(0, 0, 5)));
			// (8, 8) is about 11.31 from the origin, so it misses even though each axis is under
			// 10.
			Assert.False(CollisionHelper.IsHit(Circle(8, 8, 5), Circle(0, 0, 5)));
		}

		[Fact]
		public void RectanglesThatOnlyShareAnEdgeMiss()
		{
			Assert.True(CollisionHelper.IsHit(Rect(0, 0, 10, 10), Rect(5, 5, 10, 10)));
			// Rectangles that only touch, at x = 10 or y = 0, do not hit.
			Assert.False(CollisionHelper.IsHit(Rect(0, 0, 10, 10), Rect(10, 0, 10, 10)));
			Assert.False(CollisionHelper.IsHit(Rect(0, 0, 10, 10), Rect(0, -10, 10, 10)));
		}

		[Fact]
		public void CircleHitsASegmentWithinItsRadiusAndWidth()
		{
			// from (10, 0) to (-10, 0), 2 wide
			var segment = new CollisionSegment(new Object()) { length = 20, width = 2 };
			// These expectations fit a reach of the radius plus the full width, 7 here. (3, 6) is
			// 6 off the line and hits, while (3, 8) is 8 off and misses.
			Assert.True(CollisionHelper.IsHit(Circle(3, 6, 5), segment));
			Assert.False(CollisionHelper.IsHit(segment, Circle(3, 8, 5)));
			// (16, 0) is 6 past the end at 10 and hits; (-18, 0) is 8 past the end at -10 and
			// misses.
			Assert.True(CollisionHelper.IsHit(segment, Circle(16, 0, 5)));
			Assert.False(CollisionHelper.IsHit(Circle(-18, 0, 5), segment));
			// Moving the segment carries the hit zone with it: it is now 30 lower.
			segment.position = new Point(0, 30);
			Assert.True(CollisionHelper.IsHit(segment, Circle(3, 36, 5)));
			Assert.False(CollisionHelper.IsHit(segment, Circle(3, 6, 5)));
			var point = new CollisionSegment(null) { width = 2 };
			// A segment of length 0 acts as a point. (0, 7) is exactly 7 from it and still hits,
			// so the boundary counts.
			Assert.True(CollisionHelper.IsHit(Circle(0, 7, 5), point));
		}

		[Fact]
		public void ChainsAreFollowedOnEitherSideAndUncheckedOrMissingMiss()
		{
			// far does not reach target by itself, but through far.next = near it hits, from
			// either side. A target with IsToCheck false misses, and null on either side misses.
			CollisionCircle far = Circle(100, 0, 1), near = Circle(0, 0, 1), target = Circle(1, 0, 1);
			far.next = near;
			Assert.True(CollisionHelper.IsHit(far, target));
			Assert.True(CollisionHelper.IsHit(target, far));
			Assert.True(CollisionHelper.IsHit(near, target));
			target.IsToCheck = false;
			Assert.False(CollisionHelper.IsHit(near, target));
			Assert.False(CollisionHelper.IsHit(null, near));
			Assert.False(CollisionHelper.IsHit(near, null));
		}
	}
}
