/*
 * Checks the player's CarSS. The Vertical axis or the static knvervj flag should move it forward,
 * and it should stay put with user input off or with health below zero. Missiles and hard
 * collisions should lower CarSS.Health while CarSSAI.Health stays at 1.
 */
using UnityEngine;
using Xunit;

public class CarSSTest
{
	/// <summary>
	/// Health and the three button flags are static, so they keep their values from one test to the
	/// next; each load resets them.
	/// </summary>
	static CarSS LoadPlayerCar()
	{
		CarSS car = null;
		Level.Load(() => car = Level.Car<CarSS>("Player", Vector3.zero, "Player"));
		CarSS.Health = 1;
		CarSSAI.knvervj = CarSSAI.knnazvj = CarSSAI.knjmpvj = false;
		return car;
	}

	[Fact]
	public void TheVerticalAxisAndTheOnScreenButtonDriveIt()
	{
		var car = LoadPlayerCar();
		Input.SetAxis("Vertical", 1);
		Engine.Run(1);
		Assert.True(car.transform.position.z > 1, "axis: " + car.transform.position);
		Input.SetAxis("Vertical", 0);

		car = LoadPlayerCar();
		CarSSAI.knvervj = true;
		Engine.Run(1);
		CarSSAI.knvervj = false;
		Assert.True(car.transform.position.z > 1, "button: " + car.transform.position);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WithoutUserInputOrBelowZeroHealthItStays()
	{
		var car = LoadPlayerCar();
		car.SetEnableUserInput(false);
		Input.SetAxis("Vertical", 1);
		Engine.Run(1);
		Assert.Equal(Vector3.zero, car.transform.position);
		car.SetEnableUserInput(true);
		CarSS.Health = -0.01f;
		Engine.Run(1);
		Input.SetAxis("Vertical", 0);
		Assert.Equal(Vector3.zero, car.transform.position);
	}

	[Fact]
	public void AMissileLowersThePlayersHealthOnly()
	{
		HomingMissile missile = null;
		Level.Load(() =>
		{
			Level.Object("Player", new Vector3(0, 0, 100), "Player");
			missile = Level.Object("Missile", Vector3.zero).AddComponent<HomingMissile>();
			missile.aExplode = new AudioClip("boom", 1);
		});
		CarSS.Health = 1;
		CarSSAI.Health = 1;
		missile.Explode();
		Assert.Equal(0.97f, CarSS.Health, 4);
		Assert.Equal(1f, CarSSAI.Health);
	}

	[Fact]
	public void ItsOwnHardCollisionsLowerThePlayersHealthOnly()
	{
		var car = LoadPlayerCar();
		CarSSAI.Health = 1;
		car.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 30) });
		// A relative speed of 30 costs 30/10000, leaving health at 0.997.
		Assert.Equal(1 - 30f / 10000, CarSS.Health, 5);
		Assert.Equal(1f, CarSSAI.Health);
	}
}
