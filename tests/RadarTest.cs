/*
 * Checks Radar's blips and mission clock on a 1280 by 720 screen. Blips lists the rounded centre
 * of each drawn rectangle of one texture, and loads counts how often the level is built, to catch
 * reloads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RadarTest
{
	static string Blips(Texture t) => string.Join(" ", Engine.gui.Where(d => d.texture == t && d.rect.width > 0)
		.Select(d => System.Math.Round(d.rect.x + d.rect.width / 2) + "," + System.Math.Round(d.rect.y + d.rect.height / 2)));

	[Fact]
	public void BlipsFollowTheHeadingAndALateClockReloads()
	{
		Transform player = null;
		Texture enemy = new Texture("enemy"), mission = new Texture("mission");
		int loads = 0;
		Screen.width = 1280;
		Screen.height = 720;
		Level.Load(() =>
		{
			loads++;
			player = Level.Object("Player", Vector3.zero, "Player").transform;
			// Near at 30 m maps to 30 * 0.3 = 9 px above the centre, 96,615; Far at 321 m lies
			// past the reach and gets no blip.
			Level.Object("Near", new Vector3(0, 0, 30), "Enemy");
			Level.Object("Far", new Vector3(0, 0, -321), "Enemy");
			Level.Object("Rival", new Vector3(400, 0, 0), "Contender");
			Level.Object("Mission Point1", new Vector3(0, 0, -1000), "Mission");
			var radar = Level.Object("Radar", Vector3.zero).AddComponent<Radar>();
			radar.centerObject = player;
			radar.blipEnemy = enemy;
			radar.jobtexture2 = mission;
		});
		Engine.Frame();
		float t = Time.realtimeSinceStartup;
		// These leave 65.5, 5.5 and 600.5 s, shown without the half second as 1:05, 0:05 and
		// 10:00.
		Radar.mission_time1 = t + 65.5f;
		Radar.mission_time2 = t + 5.5f;
		Radar.mission_time3 = t + 600.5f;
		Engine.Frame();
		// map 192 px centred at (96, 624), 0.3 px a metre, reach 320 m; far contenders and missions on the rim
		Assert.Equal("96,615 192,624", Blips(enemy));
		Assert.Equal("96,720", Blips(mission));
		Assert.Equal(new[] { "1:05", "0:05", "10:00" }.Select(s => "Save freinds Time " + s),
			Engine.gui.Where(d => d.text != null).Select(d => d.text));
		// Facing +x puts Near to the left, 87,624, and Rival ahead on the rim, 96,528.
		player.rotation = Quaternion.Euler(0, 90, 0);
		Engine.Run(1);
		Assert.Equal("87,624 96,528", Blips(enemy));
		Assert.Equal("192,624", Blips(mission));
		Assert.Equal("Save freinds Time 1:04", Engine.gui.First(d => d.text != null).text);
		Assert.Equal(1, loads);
		// A clock already past its deadline reloads the level at once.
		Radar.mission_time2 = Time.realtimeSinceStartup - 5;
		Engine.Frame();
		Assert.Equal(2, loads);
		// the reloaded level has its full 150 s again
		Engine.Run(160);
		Assert.Equal(3, loads);
	}
}
