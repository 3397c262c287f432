/*
 * Checks Peapleout on two dropped-off people, r right of the car and l left of it: both first face
 * the building, whether they step aside inside the car's Main Trigger depends on how the car is
 * turned, and touching the building removes them.
 */
using UnityEngine;
using Xunit;

public class PeapleoutTest
{
	[Fact]
	public void StepsAsideInTheCarsTriggerAndGoesAtTheBuilding()
	{
		GameObject r = null, l = null;
		Collider b = null, main = null;
		var at = new Vector3(-50, 0, 10);
		Level.Load(() =>
		{
			Level.Object("Player", Vector3.zero, "Player");
			b = Level.Object("building-scyscrapers_47", at).AddComponent<Collider>();
			main = Level.Object("Main Trigger", Vector3.zero).AddComponent<Collider>();
			r = Level.Object("peapleR", new Vector3(3, 0, -10));
			l = Level.Object("peapleL", new Vector3(-3, 0, -10));
			foreach (var p in new[] { r, l })
			{
				p.AddComponent<Rigidbody>();
				p.AddComponent<Peapleout>();
			}
		});
		// Off is the angle between a person's heading and the line to the building, 0 when walking
		// straight at it.
		float Off(GameObject p) => Vector3.Angle(p.transform.forward, at - p.transform.position);
		Engine.Run(1);
		Assert.True(Off(r) < 2 && Off(l) < 2);
		r.SendMessage("OnTriggerEnter", main);
		l.SendMessage("OnTriggerEnter", main);
		Engine.Run(2);
		// With the car facing +z, r turns off toward world right while l keeps its course.
		Assert.True(Off(r) > 120 && Vector3.Angle(r.transform.forward, Vector3.right) < 40);
		Assert.True(Off(l) < 2);
		// the car turns, the building 0.7 degrees off straight behind it: l steps aside, then heads back once out
		GameObject.Find("Player").transform.rotation = Quaternion.Euler(0, 102, 0);
		Engine.Run(2);
		Assert.True(Off(l) > 90);
		l.SendMessage("OnTriggerExit", main);
		Engine.Run(2);
		Assert.True(Off(l) < 2);
		var c = new Collision { collider = b, gameObject = b.gameObject };
		r.SendMessage("OnCollisionEnter", c);
		l.SendMessage("OnCollisionEnter", c);
		Engine.Frame();
		Assert.True(r == null && l == null);
	}
}
