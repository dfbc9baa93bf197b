// The trail (the player's blade) and the weapons it places: splatters, slash flashes, souls,
// gnome bombs, bullets, the mower, the nuke, turrets, the beam cannon, the laser gate and the
// carpet bombs.
using UnityEngine;
using static SceneTools;

static partial class Scenes
{
	static GameObject Splatter(string name)
	{
		GameObject splatter = Obj(name, null);
		splatter.AddComponent<PackedSprite>();
		splatter.AddComponent<SplatterController>();
		return Prefab(splatter);
	}

	/// <summary>
	/// The trail collects every weapon prefab. It also shares its two trail renderer objects with
	/// the manager.
	/// </summary>
	static TrailController BuildTrail(OutsideLevel1Manager game, Camera mainCamera)
	{
		GameObject trailObject = Obj("Trail", null);
		TrailController trail = trailObject.AddComponent<TrailController>();
		trail.manager = game;
		trail.mainCamera = mainCamera;
		// The manager receives these same two renderer objects, not copies of them.
		trail.trailObject = Child<TrailRenderer>(trailObject.transform, "trailObject").gameObject;
		trail.nanoTrail = Child<TrailRenderer>(trailObject.transform, "nanoTrail").gameObject;
		game.trailObject = trail.trailObject;
		game.nanoTrail = trail.nanoTrail;

		// All seven splatters are built the same way and differ only in name.
		trail.splatterPrefab = Splatter("splatter");
		trail.splatter2Prefab = Splatter("splatter2");
		trail.splatter3Prefab = Splatter("splatter3");
		trail.splatter4Prefab = Splatter("splatter4");
		trail.splatter5Prefab = Splatter("splatter5");
		trail.splatter6Prefab = Splatter("splatter6");
		trail.splatter7Prefab = Splatter("splatter7");

		GameObject flash = Obj("swipeFlash1", null);
		Sprite(flash, Anim("Flash", 0, 0.25f, false));
		flash.AddComponent<SwipeFlash1Controller>();
		trail.swipeFlash1Prefab = Prefab(flash);

		GameObject soul = Obj("soul", null);
		soul.AddComponent<PackedSprite>();
		soul.AddComponent<SoulScript>();
		trail.soulPrefab = Prefab(soul);

		GameObject gnome = Obj("gnomeBomb", null);
		Sprite(gnome, Anim("Explode", 0, 0.6f, false));
		// The explosion sound is a child inside the prefab, so every bomb carries its own sound.
		gnome.AddComponent<GnomeBombController>().explosionSound = Child<AudioSource>(gnome.transform, "explosionSound");
		Box(gnome, 120f, 120f);
		trail.gnomeBombPrefab = Prefab(gnome);

		GameObject bullet = Obj("bullet", null);
		// The bullet has no sprite, only a controller, a sound and a 30 by 12 box.
		bullet.AddComponent<BulletController>();
		bullet.AddComponent<AudioSource>();
		Box(bullet, 30f, 12f);
		trail.bulletPrefab = Prefab(bullet);

		GameObject mower = Obj("mower", null);
		MowerController mowerScript = mower.AddComponent<MowerController>();
		Fill(mowerScript, mower.transform);
		Box(mower, 150f, 100f);
		trail.mowerPrefab = Prefab(mower);

		GameObject nuke = Obj("nuke", null);
		nuke.AddComponent<PackedSprite>();
		nuke.AddComponent<NukeController>();
		nuke.AddComponent<AudioSource>();
		// The nuke's 2000 by 2000 box covers far more than the play area.
		Box(nuke, 2000f, 2000f);
		trail.nukePrefab = Prefab(nuke);

		GameObject turret = Obj("turret", null);
		Sprite(turret, Anim("Emerge", 0, 0.5f, false));
		TurretController turretScript = turret.AddComponent<TurretController>();
		turretScript.turretTop = Child<PackedSprite>(turret.transform, "turretTop");
		turretScript.turretFire = Sprite(Obj("turretFire", turret.transform), Anim("Fire", 0, 0.2f, true));
		turretScript.turretExplosion = Sprite(Obj("turretExplosion", turret.transform), Anim("Explode", 0, 0.5f, false));
		turretScript.explosionPhysics = Obj("explosionPhysics", turret.transform);
		turretScript.explosionPhysics.AddComponent<TurretExplosionController>();
		Box(turretScript.explosionPhysics, 250f, 250f);
		// The turret reuses the trail's bullet prefab, so the bullet must be built before the
		// turret.
		turretScript.bulletPrefab = trail.bulletPrefab;
		trail.turretPrefab = Prefab(turret);

		GameObject cannon = Obj("beamCannon", null);
		Sprite(cannon, Anim("Cannon Pulse", 0, 0.5f, true), Anim("Cannon Appear", 1, 0.5f, false), Anim("Recede", 2, 0.4f, false));
		BeamCannonController cannonScript = cannon.AddComponent<BeamCannonController>();
		cannonScript.beamStart = Sprite(Obj("beamStart", cannon.transform), Anim("Beam Start Pulse", 0, 0.3f, true));
		cannonScript.beam = Obj("beam", cannon.transform);
		cannonScript.beam.AddComponent<PackedSprite>();
		cannonScript.beam.AddComponent<BeamController>();
		// With its centre at -500, the 1000-wide beam box spans from -1000 to 0, all to the left
		// of the cannon.
		Box(cannonScript.beam, 1000f, 80f, -500f, 0f);
		// Fill runs after beamStart and beam are set, so only the fields still null get new
		// objects.
		Fill(cannonScript, cannon.transform);
		trail.beamCannonPrefab = Prefab(cannon);

		GameObject gate = Obj("laserGateNode", null);
		// Both node sprites get this same array, because Sprite stores the array it is given.
		UVAnimation[] node = { Anim("Emerge", 0, 0.5f, false), Anim("Recede", 1, 0.5f, false) };
		Sprite(gate, node);
		LaserGateNodeController gateScript = gate.AddComponent<LaserGateNodeController>();
		gateScript.secondNode = Sprite(Obj("secondNode", gate.transform), node);
		gateScript.lightning = Child<PackedSprite>(gate.transform, "lightning");
		gateScript.lightning.height = 40f;
		gateScript.electrictyPhysics = Obj("electrictyPhysics", gate.transform);
		gateScript.electrictyPhysics.AddComponent<BeamController>();
		// The 230-tall box is centred at y 115, so it spans from the node up to y 230.
		Box(gateScript.electrictyPhysics, 40f, 230f, 0f, 115f);
		Fill(gateScript, gate.transform);
		trail.laserGateNodePrefab = Prefab(gate);

		GameObject bomb = Obj("carpetBomb", null);
		Sprite(bomb, Anim("Explode", 0, 0.6f, false));
		CarpetBomb bombScript = bomb.AddComponent<CarpetBomb>();
		bombScript.bombPhysics = Obj("bombPhysics", bomb.transform);
		bombScript.bombPhysics.AddComponent<CarpetBombPhysics>();
		Box(bombScript.bombPhysics, 150f, 150f);
		bombScript.bombSound = Child<AudioSource>(bomb.transform, "bombSound");
		trail.carpetBombPrefab = Prefab(bomb);
		return trail;
	}
}
