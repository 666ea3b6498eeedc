// The game's five scenes, built in code the way the Unity scenes would hold them, and the typed input
// that drives them. This does Unity's part as host; the game's own logic is in src/.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game {

	/// <summary>Registers the scenes, seeds the engine's Random so a run repeats, and opens a scene.</summary>
	public static void Start(string scene) {
		// Layer numbers follow the order of AddLayer calls: NameToLayer returns the list index
		// plus 8, so Terrain is 8 and Wall is 9. A second call to Start adds no duplicate. Both
		// must exist before Level runs, or NameToLayer gives -1.
		Engine.AddLayer("Terrain");
		Engine.AddLayer("Wall");
		Engine.AddScene("Title", () => { Menu("Loading"); Fade(); });
		Engine.AddScene("Loading", Loading);
		Engine.AddScene("Level", Level);
		Engine.AddScene("Winner", () => Menu("Title"));
		Engine.AddScene("gameover", () => Menu("Loading"));
		// The seed is set before Open, so the first scene's scripts already draw from the fixed
		// sequence, and a replayed input file gives the same run.
		UnityEngine.Random.InitState(7);
		Engine.Open(scene);
	}

	/// <summary>One input line: FRAMES, then buttons or keys, axes Name=value and contacts A>B, held for those frames.</summary>
	public static void Play(string line) {
		// Everything from the first '#' on is dropped, and a null separator splits on any
		// whitespace: "50 Jump Horizontal=0.5 Hero>Lava # x" gives 50, Jump, Horizontal=0.5 and
		// Hero>Lava.
		var words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// A count of zero or less runs no frame but still prints the status, and a first word that
		// is not an integer makes int.Parse throw. The span stops early once Engine.quit is set.
		for (int i = int.Parse(words[0]); i > 0 && !Engine.quit; i--) {
			// The words are applied again before every frame because Engine.Frame starts a new
			// held set and clears the touches at its end, so each input lasts one frame.
			foreach (var word in words.Skip(1)) {
				string[] contact = word.Split('>'), axis = word.Split('=');
				if (contact.Length == 2) {
					// Names are looked up each frame, so objects made or destroyed during the span
					// count. Every pairing is touched: two RockPart(Clone) against one Hero give
					// two contacts.
					foreach (var a in Engine.Named(contact[0]))
						foreach (var b in Engine.Named(contact[1])) Engine.Touch(a, b);
				} else if (axis.Length == 2) {
					Engine.Hold(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
				} else {
					Engine.Hold(word);
				}
			}
			Engine.Frame();
		}
		Console.WriteLine(Status());
	}

	static string Status() {
		string status = "frame " + Engine.frame + " " + Engine.scene;
		if (Engine.scene != "Level") return status;
		var hero = One("Hero").GetComponent<Player>();
		var boss = One("Boss").GetComponent<Enemy>();
		// The first active camera in this order is reported, or "none" if all four are inactive.
		var camera = new[] { "Camera1", "Camera2", "Camera3", "MainCamera" }.FirstOrDefault(n => One(n).activeSelf) ?? "none";
		return string.Format(CultureInfo.InvariantCulture,
			"{0}: hero estado {1} vida {2} | boss estado {3} vida {4} at {5} | clock {6} lava {7:F2} | camera {8} | activo {9}",
			status, hero.estado, hero.vida, boss.estado, boss.vida, boss.transform.position,
			One("Clock").GetComponent<Text>().text, One("Lava").transform.position.y, camera, One("Camaras").GetComponent<isIn>().activo);
	}

	/// <summary>
	/// First throws when the scene has no object of that name; with several, it returns the
	/// earliest made.
	/// </summary>
	static GameObject One(string name) {
		return Engine.Named(name).First();
	}

	/// <summary>
	/// The GameObject constructor puts the object in the engine's current scene list. An inactive
	/// one stays there and Named still finds it, but it gets no calls.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true) {
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static BoxCollider Box(GameObject go, float x, float y, float z) {
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// The Animation indexer creates a state on first use, so this registers each clip and sets its
	/// length in seconds. At 0.02 s a frame and speed 1, the 0.8 s run clip lasts 40 frames.
	/// </summary>
	static void Clips(GameObject go, params (string name, float length)[] clips) {
		var animation = go.AddComponent<Animation>();
		foreach (var clip in clips) animation[clip.name].length = clip.length;
	}

	static GameObject Ui(string name) {
		var go = Make(name);
		go.AddComponent<RectTransform>();
		return go;
	}

	static Image Bar(string name) {
		return Ui(name).AddComponent<Image>();
	}

	static void Menu(string level) {
		var menu = Make("Menu");
		menu.AddComponent<loadscene>().level = level;
		menu.AddComponent<exitgame>();
	}

	/// <summary>The black overlay, fading in as the scene opens.</summary>
	static GameObject Fade() {
		var black = Ui("Black");
		var image = black.AddComponent<Image>();
		image.color = new Color(0, 0, 0, 1);
		black.AddComponent<ControlAlpha>().Black = image;
		return black;
	}

	static void Loading() {
		// global:: is needed because inside Game the name Loading means this method.
		var loading = Make("Loading").AddComponent<global::Loading>();
		loading.level = "Level";
		loading.indicator = Ui("Indicator");
	}

	static void Level() {
		// Centred at y -0.5 with height 1, the terrain's top face is at y 0, where the hero's box
		// bottom sits.
		var terrain = Make("Terrain", 0, -0.5f, 0, "Terrain");
		terrain.layer = LayerMask.NameToLayer("Terrain");
		Box(terrain, 80, 1, 80);
		foreach (var (x, z) in new[] { (0, 30), (0, -30), (30, 0), (-30, 0) }) {
			var wall = Make("Wall", x, 5, z);
			wall.layer = LayerMask.NameToLayer("Wall");
			// Walls with x 0 stand at z ±30 and run 61 along x, and the others run 61 along z,
			// closing a square. Their height of 10, centred at y 5, spans 0 to 10.
			Box(wall, x == 0 ? 61 : 1, 10, x == 0 ? 1 : 61);
		}
		var lava = Make("Lava", 0, 0, 0, "Deadzone");
		// The box sits 5 below the Lava object, spanning y -5.5 to -4.5, while the object's own y,
		// which Status prints, stays 0.
		Box(lava, 80, 1, 80).center = new Vector3(0, -5, 0);
		var black = Fade();

		var hero = Make("Hero", 0, 1, -8, "Player");
		var player = hero.AddComponent<Player>();
		// While disabled, the engine sends Player neither Start nor Update, though GetComponent
		// still finds it.
		player.enabled = false;
		hero.AddComponent<Rigidbody>();
		Box(hero, 1, 2, 1);
		hero.AddComponent<AudioSource>();
		Clips(hero, ("idle", 2), ("run", 0.8f), ("walk", 1), ("jump", 1.2f), ("attack", 1), ("slice", 0.8f), ("fall", 1), ("dead", 5));
		var steps = hero.AddComponent<SoundManager>();
		steps.Sujeto = hero;
		steps.paso1 = Clip("step-left");
		steps.paso2 = Clip("step-right");
		steps.animacioncaminar = "walk";
		steps.tiempopaso1caminar = 0.3f;
		steps.tiempopaso2caminar = 0.7f;
		steps.animacioncorrer = "run";
		steps.tiempopaso1correr = 0.2f;
		steps.tiempopaso2correr = 0.5f;
		steps.volume = 1;
		// The markers ring the hero's start (0, 1, -8) 5 units off: Forward is +5 on z, Right is
		// +5 on x, and the diagonals combine both.
		player.tadelante = Make("Forward", 0, 1, -3);
		player.tatras = Make("Back", 0, 1, -13);
		player.tderecha = Make("Right", 5, 1, -8);
		player.tizquierda = Make("Left", -5, 1, -8);
		player.tadelanteR = Make("ForwardRight", 5, 1, -3);
		player.tadelanteL = Make("ForwardLeft", -5, 1, -3);
		player.tatrasR = Make("BackRight", 5, 1, -13);
		player.tatrasL = Make("BackLeft", -5, 1, -13);
		player.groundCheck = Make("GroundCheck", 0, 0.1f, -8).transform;
		player.mindistance = 0.5f;
		player.RotationSpeed = 4;
		player.Speed = 5;
		player.runspeed = 10;
		player.walkspeed = 5;
		player.falltimelimit = 40;
		player.fuerzaregreso = 5;
		player.vida = 1000;
		player.Voice1 = Clip("hero-jump-1");
		player.Voice2 = Clip("hero-attack");
		player.Voice3 = Clip("hero-slice");
		player.Voice4 = Clip("hero-jump-2");
		player.Voice5 = Clip("hero-death");
		player.Voice6 = Clip("hero-hurt-1");
		player.Voice7 = Clip("hero-hurt-2");
		player.swing = Clip("sword-swing");
		player.swing2 = Clip("sword-swing-2");
		player.burn = Clip("lava-burn");
		player.burned = Make("Burned", 0, 1, -8, active: false);
		player.oscurecedor = black;

		var sword = Make("Sword", 0.8f, 1, -7, "ArmaPlayer", false);
		Box(sword, 0.2f, 0.2f, 1.5f);
		var effects = sword.AddComponent<SwordEffects>();
		effects.Reference = Make("Reference", 0.8f, 1, -6.3f);
		// Prefab takes Spark out of the scene, so it gets no calls and Named cannot find it.
		// Components added afterwards, like destroy, still go with each copy.
		effects.Fler = Engine.Prefab(Make("Spark"));
		effects.Fler.AddComponent<destroy>();
		player.collidersword = sword;

		player.Camaras = Make("Camaras", 0, 1, -8);
		player.Camaras.AddComponent<isIn>().mindistance = 3;
		player.Centro = Make("Centro", 0, 1, -8);
		player.MainCamera = Make("MainCamera", 0, 4, -14);

		var boss = Make("Boss", 0, 1, 12, "Enemy");
		var enemy = boss.AddComponent<Enemy>();
		enemy.enabled = false;
		// The agent's speed stays 0 here, and a step moves it only when speed is above 0.
		boss.AddComponent<NavMeshAgent>().stoppingDistance = 3;
		boss.AddComponent<AudioSource>();
		Box(boss, 2, 3, 2);
		enemy.Personaje = Make("BossModel", 0, 1, 12);
		Clips(enemy.Personaje, ("idle", 2), ("walk", 1), ("spin", 1), ("walkspin", 1), ("invoque", 2), ("dead", 12));
		enemy.CurrentTarget = hero;
		enemy.walkspeed = 2;
		enemy.runspeed = 4;
		enemy.velocidadrotacion = 120;
		enemy.timeduration = 150;
		enemy.tiempoantelacion = 25;
		enemy.vida = 100;
		enemy.EfectosgiroR = Make("FireRight", 2, 1, 12, "Fire", false);
		enemy.EfectosgiroL = Make("FireLeft", -2, 1, 12, "Fire", false);
		Box(enemy.EfectosgiroR, 2, 1, 2);
		Box(enemy.EfectosgiroL, 2, 1, 2);
		enemy.BoxColliderRight = Box(Make("ArmRight", 1.5f, 1.5f, 12, "ArmaEnemigo"), 1, 0.5f, 1);
		enemy.BoxColliderLeft = Box(Make("ArmLeft", -1.5f, 1.5f, 12, "ArmaEnemigo"), 1, 0.5f, 1);
		// With both arm colliders disabled, the engine finds no collider for ArmRight or ArmLeft,
		// so touching them raises no trigger.
		enemy.BoxColliderRight.enabled = enemy.BoxColliderLeft.enabled = false;
		enemy.greenparticles = Make("GreenParticles", 0, 1, 12, active: false);
		enemy.Explote = Make("Explosion", 0, 1, 12, active: false);
		enemy.Congratulations = Make("Congratulations", active: false);
		enemy.Voice1 = Clip("boss-spin-roar");
		enemy.Voice2 = Clip("boss-summon");
		enemy.Noise1 = Clip("spin-whoosh");
		enemy.Noise2 = Clip("boss-growl");
		enemy.deadsound = Clip("boss-death");
		enemy.oscurecedor = black;
		player.Enemigo = boss;

		var leave = Make("Rocks", 4, 30, 0).AddComponent<LeaveRocks>();
		leave.limittime = 30;
		leave.posiciones = new Vector3[5];
		leave.RocaBase = Engine.Prefab(Make("Roca"));
		Box(leave.RocaBase, 2, 2, 2);
		var rock = leave.RocaBase.AddComponent<rockdestroy>();
		rock.tiempo = 40;
		rock.steam = Engine.Prefab(Make("Steam"));
		// Copy carries the active flag, so every RockExplosion clone starts inactive.
		rock.Explotion = Engine.Prefab(Make("RockExplosion", active: false));
		rock.RockParts = new[] { Engine.Prefab(Make("RockPart")), Engine.Prefab(Make("RockPart")) };
		foreach (var part in rock.RockParts) part.AddComponent<CapsuleCollider>().enabled = false;
		enemy.Rocas = leave.gameObject;

		// Objects have no parents here, so an inactive HUD does not hide HeroBar, BossBar or
		// Clock.
		var hud = Make("HUD", active: false);
		player.barravida = Bar("HeroBar");
		enemy.barravida = Bar("BossBar");
		var timer = Make("Timer").AddComponent<GlobalTimer>();
		timer.texto = Ui("Clock").AddComponent<Text>();
		timer.initialTime = 60;
		timer.lava = lava;
		timer.win = enemy.Congratulations;

		var intro = Make("Intro").AddComponent<initial>();
		intro.Jugador = hero;
		intro.Enemy = boss;
		intro.Cancion = Make("Music");
		intro.Cancion.AddComponent<AudioSource>().enabled = false;
		intro.interfaces = hud;
		intro.Camara1 = Make("Camera1", 20, 10, -20);
		intro.Camara2 = Make("Camera2", -20, 10, -20);
		intro.Camara3 = Make("Camera3", 0, 15, 25);
		intro.Camara4 = player.MainCamera;

		Make("Pause").AddComponent<Pause>();
		var water = Make("Water", 0, -1, 25).AddComponent<Water>();
		water.WaterMesh = water.gameObject.AddComponent<MeshRenderer>();
		water.WaterMesh.material = new Material { name = "water" };
		water.WaterMesh.material.SetTexture("_BumpMap", new Texture { name = "water-normals" });
		water.Velocidad = 2;
		water.cutoffMin = 0.2f;
		water.cutoffMax = 0.4f;
		water.moveX = water.moveY = true;
		Make("Exit").AddComponent<exitgame>();
	}
}
