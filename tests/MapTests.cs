/*
 * Checks the map's coordinate helpers. One is the spiral that walks outward over grid positions.
 * The other is sub-map positions, which fall into cells ten units wide and are floored, so
 * negative coordinates go to the cell below.
 */
using System;
using System.Collections.Generic;
using TiledMap;
using Xunit;

public class MapTests {
	[Fact]
	public void MapSpiralGivesEachPositionOnceRingAfterRing() {
		var spiral = new MapSpiral();
		var seen = new HashSet<(int, int)> { (spiral.x, spiral.y) };
		Assert.Equal(0, spiral.tier);
		for (int ring = 1; ring <= 5; ring++) {
			// Ring r holds 8 × r positions, and each step moves to a neighbour on the same ring,
			// diagonals included.
			for (int step = 0; step < 8 * ring; step++) {
				int x = spiral.x, y = spiral.y, index = spiral.index;
				spiral.Step();
				Assert.Equal(index + 1, spiral.index);
				Assert.Equal(ring, spiral.tier);
				Assert.Equal(ring, Math.Max(Math.Abs(spiral.x), Math.Abs(spiral.y)));
				Assert.Equal(1, Math.Max(Math.Abs(spiral.x - x), Math.Abs(spiral.y - y)));
				Assert.True(seen.Add((spiral.x, spiral.y)));
			}
		}
		// The centre plus 8 × (1 + 2 + 3 + 4 + 5) = 120 ring positions fill the 11 × 11 square.
		Assert.Equal(11 * 11, seen.Count);

		var nine = new MapSpiral();
		// Index 9 is the first position of ring 2, because ring 1 holds indices 1 to 8.
		nine.Step(9);
		Assert.Equal(2, nine.tier);
		Assert.Equal(9, nine.index);
	}

	[Fact]
	public void SubMapPositionsFloorIntoCellsAcrossNegativeCoordinates() {
		Assert.Equal(-1, new SubMapPosition(-1, 0).mapX);
		Assert.Equal(-1, new SubMapPosition(-10, 0).mapX);
		Assert.Equal(-2, new SubMapPosition(-11, 0).mapX);
		Assert.Equal(0, new SubMapPosition(9, 0).mapX);
		Assert.Equal(-3, new SubMapPosition(0, -21).mapZ);
		Assert.True(new SubMapPosition(-11, 5) == new SubMapPosition(-19, 9));
		Assert.False(new SubMapPosition(-10, 0) == new SubMapPosition(-11, 0));

		var center = new SubMapPosition(-21, -1).GetCurrentCenter();
		// Cell -3 spans -30 to -21, so its centre is -25; on z, cell -1 gives -5.
		Assert.Equal(-25, center.subX);
		Assert.Equal(-5, center.subZ);

		var cell = SubMapPosition.FromMap(-1, -1);
		var building = new MapRectangle(cell, cell + SubMapPosition.One);
		Assert.True(building.Contains(new SubMapPosition(-5, -1)));
		Assert.True(building.Contains(cell));
		// The rectangle's upper corner is excluded, so the next cell lies outside it.
		Assert.False(building.Contains(SubMapPosition.FromMap(0, -1)));
		Assert.False(building.Contains(SubMapPosition.FromMap(-2, -1)));
		Assert.True(building.Intersects(new MapRectangle(SubMapPosition.FromMap(-3, -3), SubMapPosition.FromMap(0, 0))));
		Assert.False(building.Intersects(new MapRectangle(SubMapPosition.FromMap(0, 0), SubMapPosition.FromMap(2, 2))));
	}
}
