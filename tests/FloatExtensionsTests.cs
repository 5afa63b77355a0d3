using UnityEngine;
using Xunit;

public class FloatExtensionsTests
{
	[Fact]
	public void HelpersComputeTheirValues()
	{
		Assert.Equal(0.75f, 2.75f.Fraction(), 5);
		Assert.True(1f.Approximately(1.000001f));
		Assert.False(1f.Approximately(1.0001f));
		Assert.Equal(2, 5f.SubtractToMinimum(4, 2));
		Assert.Equal(6, 5f.AddToMaximum(4, 6));
		Assert.Equal(0, 5f.AddWithinRange(-9, 0, 6));
		Assert.Equal(90, new Vector2(0, 2).ToAngle(), 4);
		Assert.Equal(-20, 350f.GetAngleDifference(10), 3);
		Assert.Equal(1, FloatExtensions.Pulse(1, 0, 2, 0), 5);
		Assert.Equal(-10, FloatExtensions.ClampAngle(-370, -20, 20));
	}

	[Fact]
	public void FractionTruncatesTowardZeroAndIsZeroBeyondTheLongRange()
	{
		Assert.Equal(-0.75f, (-2.75f).Fraction(), 5);
		Assert.Equal(0, 1E+19f.Fraction());
		Assert.Equal(0, (-1E+19f).Fraction());
	}

	[Fact]
	public void AngleDifferenceAndNormalizeWrapAround()
	{
		Assert.Equal(20, 10f.GetAngleDifference(350), 3);
		Assert.Equal(-180, 180f.GetAngleDifference(0), 3);
		Assert.Equal(-90, 270f.NormalizeAngle(), 3);
	}
}
