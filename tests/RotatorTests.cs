using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RotatorTests
{
	public RotatorTests()
	{
		Engine.Reset();
	}

	[Fact]
	public void RotatorTurnsItsObjectAboutYByAngleSpeedASecond()
	{
		Rotator rotator = new GameObject("Coin").AddComponent<Rotator>();
		rotator.angleSpeed = 90;

		for (int i = 0; i < 10; i++)
		{
			Engine.Step(0.1f);
		}

		Assert.Equal(90, rotator.angle, 3);
		Assert.Equal(new Vector3(1, 0, 0), rotator.transform.localRotation * Vector3.forward);
	}
}
