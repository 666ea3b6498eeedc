/*
 * Moves a third-person character through a Rigidbody. Update turns axis and button input into 0/1
 * direction flags and an attack counter, turns and follows with the camera rig, and eases the body
 * toward a marker point. FixedUpdate casts a ground ray, steers velocity, applies its own gravity
 * and runs an integer state machine in estado: by the animations each plays, 0 idle, 1 run, 2
 * jump, 3 attack, 4 dead and 5 fall. Trigger callbacks set grounded, take health on tagged hits
 * and move a hurt-sound cycle forward. While the Enemy's estado is 5, damage and death are held
 * off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

	public GameObject bigall;

	//Cameras
	public GameObject Camaras;
	/// <summary>
	/// Turned toward CameraTarget only while CameraAim is set, aiming at a point at the camera's
	/// own height so it only yaws.
	/// </summary>
	public GameObject MainCamera;
	public GameObject MainCameraReference;
	/// <summary>
	/// Snapped to the player each frame and spun by the camera stick together with Camaras.
	/// </summary>
	public GameObject Centro;
	public bool CameraAim;
	public GameObject CameraTarget;
	public float minCameraDistance;

	//Cardinales
	public GameObject tadelante;
	/// <summary>
	/// These markers and tadelante give the points the body turns toward; only their x and z are
	/// used, with y taken from the player, so turning is about the vertical axis only.
	/// </summary>
	public GameObject tatras;
	public GameObject tderecha;
	public GameObject tizquierda;
	public GameObject tadelanteR;
	public GameObject tatrasR;
	public GameObject tadelanteL;
	public GameObject tatrasL;

	//Animation
	public int estado;
	/// <summary>
	/// Each flag becomes 1 once its axis passes 0.4 in that direction and clears only when the axis
	/// reads exactly 0, so between those values it keeps its last state.
	/// </summary>
	public int adelante;
	public int atras;
	public int derecha;
	public int izquierda;
	/// <summary>
	/// Attack counter: first press sets 1, release from 1 sets 2, another press at 2 sets 3;
	/// FixedUpdate returns it to 0 when an attack ends.
	/// </summary>
	public int atacar;
	public int estadoatacar;
	/// <summary>
	/// 1 is a request from input, 2 means launched; landing returns it to 0.
	/// </summary>
	public int jump;
	public bool slide;
	public bool falling;
	public bool runner;
	/// <summary>
	/// Physics steps spent in the jump state; landing after more than falltimelimit + 20 steps
	/// takes the hard-landing path.
	/// </summary>
	public int jumpfalltime;
	public int falltimelimit;

	/// <summary>
	/// Scales the per-frame slerp fraction for both body turning and camera aiming.
	/// </summary>
	public float RotationSpeed;
	Quaternion _lookRotation;
	Vector3 _direction;
	/// <summary>
	/// Lerp factor with which Camaras follows the player.
	/// </summary>
	public float Speed;
	/// <summary>
	/// Chosen after each rotation: 1 while the camera stick is inside ±0.1, otherwise 5.
	/// </summary>
	float rotationspeedjoy;

	public float RotationSpeedCamera;
	Quaternion _lookRotationCamera;
	Vector3 _directionCamera;
	public float SpeedCamera;
	float rotationspeedjoyCamera;

	//Movement
	public float movespeed = 10.0f;
	public float walkspeed;
	/// <summary>
	/// Copied into movespeed in the run state.
	/// </summary>
	public float runspeed;
	/// <summary>
	/// Applied by hand each physics step because Start turns off Rigidbody gravity; also sets the
	/// jump launch speed.
	/// </summary>
	public float gravity = 10.0f;
	/// <summary>
	/// Caps the x and z velocity change applied per grounded step.
	/// </summary>
	public float maxVelocityChange = 10.0f;
	public float jumpHeight = 2.0f;
	/// <summary>
	/// Rigidbody velocity read only in the grounded branch; a jump launch reuses its x and z.
	/// </summary>
	public Vector3 velocity;
	public Vector3 targetVelocity;
	public Vector3 velocityChange;
	public Vector3 velocitybody;
	/// <summary>
	/// Origin of the downward ground ray.
	/// </summary>
	public Transform groundCheck;

	//Collisions
	public RaycastHit Hit;
	/// <summary>
	/// Ray-based ground test set from distanceray, while grounded comes from Terrain-tagged
	/// triggers; the states check one or both.
	/// </summary>
	public bool isground;
	public bool grounded;
	public float distanceray;
	public float mindistance;
	public GameObject collidersword;
	/// <summary>
	/// Its width is scaled from vida against initialvida.
	/// </summary>
	public Image barravida;
	public float vida;
	public float initialvida;
	/// <summary>
	/// Set by a Fire or ArmaEnemigo hit and cleared on exit, so each contact deals its entry damage
	/// once.
	/// </summary>
	public bool atacado;
	public GameObject oscurecedor;
	/// <summary>
	/// Its Enemy estado decides whether damage, deadzones and death apply.
	/// </summary>
	public GameObject Enemigo;

	//Sound
	private AudioSource Sonido;
	public AudioClip Voice1;
	public AudioClip Voice2;
	public AudioClip Voice3;
	public AudioClip Voice4;
	public AudioClip Voice5;
	public AudioClip Voice6;
	public AudioClip Voice7;
	public AudioClip swing;
	public AudioClip swing2;
	public AudioClip burn;
	/// <summary>
	/// Latch so that a state's voice plays once; states clear it to allow the next one.
	/// </summary>
	public bool IsSound;
	/// <summary>
	/// Cycles 0→1→2→3→0 across jumps, so launches alternate between Voice1 and Voice4.
	/// </summary>
	public int jumpsound;
	public int swordsound;
	public bool isdead;
	public bool ishurt;
	/// <summary>
	/// Hurt cycle: a hit at 0 plays Voice6, exit moves it to 1, and 50 steps later it becomes 2;
	/// the next hit plays Voice7, exit gives 3, and it later returns to 0.
	/// </summary>
	public int hurtsound;
	public int hurttime;

	//Efecto cortado
	public GameObject burned;
	private Vector3 movimiento;
	private Rigidbody bodyrigid;
	/// <summary>
	/// Code 1 to 8 of the last grounded heading, read in the air to choose which inputs brake.
	/// </summary>
	public int direction;
	/// <summary>
	/// Size of the backward relative force applied in the air.
	/// </summary>
	public float fuerzaregreso;

	/// <summary>
	/// Turning off Rigidbody rotation and gravity leaves facing to the slerp in Update and falling
	/// to the force in FixedUpdate; initialvida keeps starting health for the bar ratio.
	/// </summary>
	void Start () {
		
		// First look target: the player's own x and y with tadelante's z.
		_direction = new Vector3 (this.transform.position.x, this.transform.position.y, tadelante.transform.position.z);
		this.GetComponent<Rigidbody>().freezeRotation = true;
		this.GetComponent<Rigidbody> ().useGravity = false;
		this.initialvida = this.vida;

		this.Sonido = this.GetComponent<AudioSource> ();
		this.IsSound = false;
		this.isdead = false;

		bodyrigid = this.GetComponent<Rigidbody> ();
	}

	// Update is called once per frame
	void Update () {
		// Full bar is 103 wide; for example vida 500 of 1000 gives 51.5, with height fixed at 6.2.
		barravida.GetComponent<RectTransform> ().sizeDelta = new Vector2 (this.vida * 103.0f / initialvida, 6.2f);
		//INPUTS
		if ( Input.GetAxis("Vertical") > 0.4 ) adelante = 1;
		if ( Input.GetAxis("Vertical") < -0.4 ) atras = 1;
		if ( Input.GetAxis("Vertical") == 0 ) {
			adelante = 0;
			atras = 0;
		}
		if ( Input.GetAxis("Horizontal") > 0.4 ) derecha = 1;
		if ( Input.GetAxis("Horizontal") < -0.4 ) izquierda = 1;
		if ( Input.GetAxis("Horizontal") == 0) {
			derecha = 0;
			izquierda = 0;
		}
		// Only starts from jump 0 and when the ray finds ground, so a press in the air or mid-jump
		// is ignored.
		if ( Input.GetButtonDown("Jump") && jump == 0 && isground ) jump = 1;
		// A press while atacar is 1 changes nothing; only 0 and 2 advance.
		if ( Input.GetButtonDown("Sword") ) {
			if ( atacar == 0 ) atacar = 1;
			if ( atacar == 2 ) atacar = 3;
		}
		if ( Input.GetButtonUp("Sword") && atacar == 1) {	
			atacar = 2;
		}
		if (CameraAim == true) {
			_directionCamera = new Vector3 (CameraTarget.transform.position.x, MainCamera.transform.position.y, CameraTarget.transform.position.z);
			_lookRotationCamera = Quaternion.LookRotation (_directionCamera - MainCamera.transform.position, Vector3.up);
			MainCamera.transform.rotation = Quaternion.Slerp (MainCamera.transform.rotation, _lookRotationCamera, 2.5f * Time.deltaTime * RotationSpeed);
		}
	
		// Uses the speed chosen on the previous frame, so the first frame of a stick push turns at
		// 1.
		Camaras.transform.Rotate (0, Input.GetAxis ("HorizontalJoystickCamera") * rotationspeedjoy, 0);
		Centro.transform.Rotate (0, Input.GetAxis ("HorizontalJoystickCamera") * rotationspeedjoy, 0);
		if ( Input.GetAxis("HorizontalJoystickCamera") < 0.1 && Input.GetAxis("HorizontalJoystickCamera") > -0.1 ){
			rotationspeedjoy = 1f;
		}
		else rotationspeedjoy = 5f;

		// Turns only when settled on the ground and not idle or dead; for example RotationSpeed 4
		// at 60 fps covers about 17% of the remaining angle each frame.
		if (jump == 0 && this.isground && this.grounded && estado != 0 && estado != 4) {
			_lookRotation = Quaternion.LookRotation (_direction - this.transform.position, Vector3.up);
			this.transform.rotation = Quaternion.Slerp (this.transform.rotation, _lookRotation, 2.5f * Time.deltaTime * RotationSpeed);
		}

		// Centro follows exactly while the rig trails behind through the lerp.
		Centro.transform.position = this.transform.position;
		Camaras.transform.position = Vector3.Lerp (Camaras.transform.position, this.transform.position, Speed * Time.deltaTime);
	}

	void FixedUpdate(){
		velocitybody = this.GetComponent<Rigidbody> ().velocity;

		// Uses the distance from the previous step, since the new ray is cast after; a distance
		// exactly equal to mindistance leaves isground unchanged.
		if ( this.distanceray < this.mindistance) this.isground = true;
		if ( this.distanceray > this.mindistance) this.isground = false;   

		// Only the Terrain layer is ground; a ray that hits none puts the ground infinitely far below.
		if ( !Physics.Raycast (this.groundCheck.position, new Vector3 (0, -0.01f, 0), out Hit, Mathf.Infinity, (1 << LayerMask.NameToLayer("Terrain"))) ) this.Hit.distance = Mathf.Infinity;
		Debug.DrawLine (groundCheck.position, Hit.point, Color.cyan);

		this.distanceray = this.Hit.distance;

		// Idle, attack and dead zero the drive and speed; run, jump and fall push along local
		// forward.
		if ( this.isground ) {
			if ( this.estado == 0 || this.estado == 3 || this.estado == 4 ) {
				this.targetVelocity = new Vector3 ( 0, 0, 0 );
				this.movespeed = 0;
			}
			if ( this.estado == 1 || this.estado == 2 || this.estado == 5 ) {
				// movespeed is applied twice: with runspeed 10 and a 0.02 s step, z is 1 here and
				// becomes 10 after the multiply below.
				this.targetVelocity = new Vector3 (0, 0, this.movespeed * 5 * Time.deltaTime);
			}

			this.targetVelocity = this.transform.TransformDirection (this.targetVelocity);
			this.targetVelocity *= this.movespeed;

			velocity = this.GetComponent<Rigidbody> ().velocity;
			// Only x and z change, each within ±maxVelocityChange, so vertical motion from jumps
			// and gravity is left alone.
			Vector3 velocityChange = (targetVelocity - velocity);
			velocityChange.x = Mathf.Clamp (velocityChange.x, -this.maxVelocityChange, this.maxVelocityChange);
			velocityChange.z = Mathf.Clamp (velocityChange.z, -maxVelocityChange, maxVelocityChange);
			velocityChange.y = 0;
			this.GetComponent<Rigidbody> ().AddForce (velocityChange, ForceMode.VelocityChange);
		}

		// A force of gravity × mass yields an acceleration of gravity whatever the mass.
		this.GetComponent<Rigidbody> ().AddForce(new Vector3 (0, -this.gravity * this.GetComponent<Rigidbody>().mass, 0));

		// Dead and fall states skip this block and are handled below.
		if ( this.estado != 4 && this.estado != 5) {
			if (this.jump == 0 && atacar == 0) {

				this.collidersword.SetActive (false);
				this.jump = 0;
				this.jumpfalltime = 0;
				this.slide = false;
				this.falling = false;


				// Each step drops to idle unless all four flags are 1, and the idle branch moves
				// it back to run in the same step when any flag is set.
				if (this.adelante == 0 || this.atras == 0 || this.derecha == 0 || this.izquierda == 0)
					this.estado = 0;


				if (this.estado == 0) {

					this.IsSound = false;

					this.atacar = 0;

					this.runner = false;
					this.GetComponent<Animation> ().CrossFade ("idle", 0.2f);
        
					if (this.adelante == 1 || this.atras == 1 || this.derecha == 1 || this.izquierda == 1) {
						this.estado = 1;
					}
				}      


				if (this.estado == 1) {

					this.IsSound = false;

					this.atacar = 0;

					this.GetComponent<Animation> ().CrossFade ("run", 0.2f);
					// movespeed takes effect on the next grounded step; idle zeroes it again.
					this.movespeed = this.runspeed;
					this.GetComponent<Animation> () ["run"].speed = 1.2f;
				}
			}


			if (this.jump == 1 && atacar == 0 ) {

				this.GetComponent<Animation> ().CrossFade ("jump", 0.2f);
				this.estado = 2;
				this.jump = 2;	
				this.GetComponent<Animation> () ["jump"].speed = 2.0f;


				// Launch speed comes from v = √(2gh); jumpHeight 2 and gravity 10 give about 6.32
				// upward.
				this.velocitybody = new Vector3 (velocity.x, CalculateJumpVerticalSpeed (), velocity.z);
				this.GetComponent<Rigidbody> ().velocity = velocitybody;

				// Clears pitch and roll so the launch is upright.
				this.bodyrigid.transform.eulerAngles = new Vector3( 0, this.bodyrigid.transform.eulerAngles.y, 0 );
				this.transform.eulerAngles = new Vector3( 0, this.transform.eulerAngles.y, 0 );

				if ( this.IsSound == false ) {
					if ( jumpsound  == 0 ) {
						this.Sonido.PlayOneShot (Voice1, 1.0f);
						this.jumpsound = 1;
					}
					if ( jumpsound == 2 ) {
						this.Sonido.PlayOneShot (Voice4, 1.0f);
						this.jumpsound = 3;
					}

					this.IsSound = true;
				}
			} 

			if (this.estado == 2) {
				if ( jumpsound == 1 ) {
					jumpsound = 2;
				}

				if ( jumpsound == 3 ) {
					jumpsound = 0;
				}

				this.IsSound = false;

				this.collidersword.SetActive (false);

				//Correr o caminar en el aire
				if (this.movespeed == 0) 
				{
					velocitybody.x = Input.GetAxis ("Horizontal") * 2.0f;
					velocitybody.z = Input.GetAxis ("Vertical") * 2.0f;
				} 
				else {

					// For each launch heading, pressing another listed direction adds a force of
					// fuerzaregreso backward along the body's own forward axis.
					if (direction == 1) {
						if (atras == 1 || izquierda == 1 || derecha == 1)
							this.GetComponent<Rigidbody> ().AddRelativeForce (-Vector3.forward * fuerzaregreso, ForceMode.Force);						
					}

					if (direction == 2) {
						if (adelante == 1 || izquierda == 1 || derecha == 1)
							this.GetComponent<Rigidbody> ().AddRelativeForce (-Vector3.forward * fuerzaregreso, ForceMode.Force);						
					}

					if (direction == 3) {
						if (izquierda == 1 || adelante == 1 || atras == 1)
							this.GetComponent<Rigidbody> ().AddRelativeForce (-Vector3.forward * fuerzaregreso, ForceMode.Force);						
					}

					if (direction == 4) {
						if (derecha == 1 || adelante == 1 || atras == 1)
							this.GetComponent<Rigidbody> ().AddRelativeForce (-Vector3.forward * fuerzaregreso, ForceMode.Force);						
					}

					if (direction == 5) {
						if (izquierda == 1 || atras == 1)
							this.GetComponent<Rigidbody> ().AddRelativeForce (-Vector3.forward * fuerzaregreso, ForceMode.Force);						
					}

					if (direction == 6) {
						if (atras == 1 || derecha == 1)
							this.GetComponent<Rigidbody> ().AddRelativeForce (-Vector3.forward * fuerzaregreso, ForceMode.Force);						
					}

					if (direction == 7) {
						if (izquierda == 1 || adelante == 1)
							this.GetComponent<Rigidbody> ().AddRelativeForce (-Vector3.forward * fuerzaregreso, ForceMode.Force);						
					}

					if (direction == 8) {
						if (derecha == 1 || adelante == 1)
							this.GetComponent<Rigidbody> ().AddRelativeForce (-Vector3.forward * fuerzaregreso, ForceMode.Force);						
					}
				}
				// Writes back the velocity sampled at the start of this step, with any air
				// steering applied.
				this.GetComponent<Rigidbody> ().velocity = velocitybody;
				jumpfalltime++;

				// Keeps the dead clip rewound while jumping.
				this.GetComponent<Animation> () ["dead"].time = 0.0f;


				// Freezes the jump pose past 0.8 s while the ray still finds no ground.
				if ( GetComponent<Animation> () ["jump"].time > 0.8f && isground == false ) {
					this.GetComponent<Animation> () ["jump"].speed = 0.0f;
				}

				// Long fall: with falltimelimit 30, more than 50 steps ends in estado 6, with
				// speed cut to unit length and zero left at zero.
				if ( this.grounded && this.jumpfalltime > this.falltimelimit + 20 ) {

					this.jump = 0;
					this.jumpfalltime = 0;
					this.targetVelocity = new Vector3 ( 0, 0, 0 );
					this.estado = 6;
					this.GetComponent<Animation> () ["jump"].time = 0.0f;
					this.GetComponent<Animation> () ["jump"].speed = 0.0f;
					this.bodyrigid.velocity = this.bodyrigid.velocity.normalized;
				}

				// Short fall: resume the clip and go idle once it passes 1.0 s; exactly
				// falltimelimit + 20 steps matches neither branch.
				if ( this.grounded && this.jumpfalltime < this.falltimelimit + 20 ) {
					this.GetComponent<Animation> () ["jump"].speed = 2.0f;
					if ( GetComponent<Animation> () ["jump"].time > 1.0f && this.jump == 2) {
						this.jump = 0;
						this.estado = 0;
						this.jumpfalltime = 0;
					} 
				}
			}


			//ATACAR
			if ( this.atacar == 1 ) {
				// Any later value of atacar keeps state 3 until a branch below resets it.
				this.estado = 3;
			}

			if ( this.estado == 3 ) {
				this.runner = false;
				// The sword collider is live only during the attack state.
				this.collidersword.SetActive (true);
				if ( this.falling == false ) {
					if ( this.slide == false ) {

						// Attack clip and its voices play up to 0.91 s, voices once through
						// IsSound.
						if ( this.GetComponent<Animation> () ["attack"].time < 0.91f ) {
							this.GetComponent<Animation> ().CrossFade ("attack", 0.2f);
							this.GetComponent<Animation> () ["attack"].speed = 1.5f;
							if ( this.IsSound == false ) {
								this.Sonido.PlayOneShot (Voice2, 1.0f);
								this.Sonido.PlayOneShot (swing, 3.0f);
								this.IsSound = true;
							}
						}
						//limite de ataque normal y caida al suelo 
						if ( this.isground ) {
							// On the ground, counter 1 or 2 ends the attack past 0.9 s; 3 goes on
							// to the slice.
							if ( this.GetComponent<Animation> () ["attack"].time > 0.9f && this.atacar == 1 
								|| this.GetComponent<Animation> () ["attack"].time > 0.9f && this.atacar == 2) {
								this.estado = 0;
								this.atacar = 0;
								this.jump = 0;
								this.jumpfalltime = 0;
								this.slide = false;
								this.falling = false;
							}
						}

						//caer si se presiona de nuevo el ataque 
						if (!this.isground && this.atacar == 2 || !this.isground && this.atacar == 1 ) {
							// An attack ended in the air changes to the falling state.
							if ( this.GetComponent<Animation> () ["attack"].time > 0.9f ) {
								this.falling = true;
							}
						}

						//slice si se presiona de nuevo el ataque
						if ( this.GetComponent<Animation> () ["attack"].time > 0.9f && this.atacar == 3) {
							// Cleared so the slice voices can play.
							this.IsSound = false;
							this.slide = true;
						}
					}

					//Ataque cayendo
					if ( this.slide == true ) {
						// Slice clip plays up to 0.71 s, voices once.
						if ( this.GetComponent<Animation> () ["slice"].time < 0.71f ) {
							this.GetComponent<Animation> ().CrossFade ("slice", 0.2f);
							this.GetComponent<Animation> () ["slice"].speed = 1.0f;
							if ( this.IsSound == false ) {
								this.Sonido.PlayOneShot (Voice3, 1.0f);
								this.Sonido.PlayOneShot (swing2, 3.0f);
								this.IsSound = true;
							}
						}

						//regresar a stado de idle despues de completar la animacion de caida
						if ( this.isground ) {
							if ( this.GetComponent<Animation> () ["slice"].time > 0.7f && this.atacar == 3) {
								this.estado = 0;
								this.atacar = 0;
								this.jump = 0;
								this.jumpfalltime = 0;
								this.slide = false;
								this.falling = false;
							}
						}

						//estado de slice = caida activa
						if ( !this.isground && this.GetComponent<Animation> () ["slice"].time > 0.7f ) {
							// A slice finished in the air becomes a fall, which ends on landing.
							this.IsSound = false;
							this.falling = true;
						}
					}
				}

				//Estado caida
				if ( this.falling == true ) {
					this.IsSound = false;
					if ( !this.isground ) {
						this.GetComponent<Animation> ().CrossFade ("fall", 0.2f);
					}
					if ( this.isground ) {
						this.estado = 0;
						this.atacar = 0;
						this.jump = 0;
						this.jumpfalltime = 0;
						this.slide = false;
						this.falling = false;
					}
				}
			}

			// Leaving a ledge without jumping, with neither ground test holding, enters fall.
			if ( !isground && !grounded && this.jump == 0 ) {
				this.estado = 5;
			}
		}

		// isdead latches so IsSound is cleared only once and the death voice plays one time.
		if ( Enemigo.GetComponent<Enemy> ().estado != 5 ) {
			if ( vida <= 0 ) {
				this.estado = 4;
				if ( this.isdead == false ) {
					this.IsSound = false;
					this.isdead = true;
				}
			}
		}

		// Overlay fade begins after 2 s of the dead clip and the gameover scene loads after 4 s.
		if ( estado == 4 ) {
			if ( IsSound == false ) {
				this.Sonido.PlayOneShot (Voice5, 2.0f);
				this.IsSound = true;
			}
			this.jumpsound = 0;
			this.GetComponent<Animation> ().CrossFade ("dead", 0.2f);
			if ( this.GetComponent<Animation> () ["dead"].time > 2.0f ) {
				this.oscurecedor.GetComponent<ControlAlpha> ().opaco = true;
			}
			if ( this.GetComponent<Animation> () ["dead"].time > 4.0f ) {
				SceneManager.LoadScene ("gameover");
			}
		}

		// Fall clears all action flags each step and returns to idle when either ground test
		// holds.
		if ( estado == 5 ) {
			this.IsSound = false;

			this.jumpsound = 0;

			this.GetComponent<Animation> ().CrossFade ("fall", 0.2f);
			this.atacar = 0;
			this.jump = 0;
			this.jumpfalltime = 0;
			this.slide = false;
			this.falling = false;
			if ( this.isground || this.grounded) {
				this.estado = 0;
			}
		}

		// Each single or diagonal input picks a marker and a heading code; for example derecha
		// with adelante gives 5 and tadelanteR.
		if ( jump == 0 && this.isground && this.grounded && estado != 0 && estado != 4) {
			if ( atras == 0 && izquierda == 0 && derecha == 1 && adelante == 0 ) { 
				this._direction = new Vector3 (tderecha.transform.position.x, this.transform.position.y, tderecha.transform.position.z);
				direction = 3;
			}

			if ( atras == 0 && izquierda == 1 && derecha == 0 && adelante == 0 ) { 
				direction = 4;
				this._direction = new Vector3 (tizquierda.transform.position.x, this.transform.position.y, tizquierda.transform.position.z);
			}

			if ( atras == 0 && izquierda == 0 && derecha == 0 && adelante == 1 ) { 
				direction = 1;
				this._direction = new Vector3 (tadelante.transform.position.x, this.transform.position.y, tadelante.transform.position.z);
			}

			if ( atras == 1 && izquierda == 0 && derecha == 0 && adelante == 0 ) { 
				direction = 2;
				this._direction = new Vector3 (tatras.transform.position.x, this.transform.position.y, tatras.transform.position.z);
			}

			if ( atras == 0 && izquierda == 0 && derecha == 1 && adelante == 1 ) { 
				direction = 5;
				this._direction = new Vector3 (tadelanteR.transform.position.x, this.transform.position.y, tadelanteR.transform.position.z);
			}

			if ( atras == 0 && izquierda == 1 && derecha == 0 && adelante == 1 ) { 
				direction = 6;
				this._direction = new Vector3 (tadelanteL.transform.position.x, this.transform.position.y, tadelanteL.transform.position.z);
			}

			if ( atras == 1 && izquierda == 0 && derecha == 1 && adelante == 0 ) { 
				direction = 7;
				this._direction = new Vector3 (tatrasR.transform.position.x, this.transform.position.y, tatrasR.transform.position.z);
			}

			if ( atras == 1 && izquierda == 1 && derecha == 0 && adelante == 0 ) { 
				direction = 8;
				this._direction = new Vector3 (tatrasL.transform.position.x, this.transform.position.y, tatrasL.transform.position.z);
			}

			// While running, opposing or three-plus-flag inputs force idle and clear the flags;
			// Update sets them again next frame if the axes still pass 0.4.
			if( estado == 1){
				if ( atras == 1 && izquierda == 0 && derecha == 0 && adelante == 1 ) {
					this.estado = 0;
					atras = 0;
					izquierda = 0;
					derecha = 0;
					adelante = 0;
				}

				if ( atras == 0 && izquierda == 1 && derecha == 1 && adelante == 0 ) { 
					this.estado = 0;
					atras = 0;
					izquierda = 0;
					derecha = 0;
					adelante = 0;
				}

				if ( atras == 1 && izquierda == 1 && derecha == 0 && adelante == 1 ) {
					this.estado = 0;
					atras = 0;
					izquierda = 0;
					derecha = 0;
					adelante = 0;
				}

				if ( atras == 1 && izquierda == 0 && derecha == 1 && adelante == 1 ) { 
					this.estado = 0;
					atras = 0;
					izquierda = 0;
					derecha = 0;
					adelante = 0;
				}

				if ( atras == 1 && izquierda == 1 && derecha == 1 && adelante == 0 ) { 
					this.estado = 0;
					atras = 0;
					izquierda = 0;
					derecha = 0;
					adelante = 0;
				}

				if ( atras == 0 && izquierda == 1 && derecha == 1 && adelante == 1 ) { 
					this.estado = 0;
					atras = 0;
					izquierda = 0;
					derecha = 0;
					adelante = 0;
				}

				if ( atras == 1 && izquierda == 1 && derecha == 1 && adelante == 1 ) { 
					this.estado = 0;
					atras = 0;
					izquierda = 0;
					derecha = 0;
					adelante = 0;
				}
			}
		}

		// After 50 physics steps the cycle advances only if an exit has already moved hurtsound to
		// 1 or 3; otherwise counting continues.
		if ( ishurt == true ) {
			hurttime++;
			if ( hurttime > 50 ) {
				if ( hurtsound == 1 ) {
					hurtsound = 2;
					ishurt = false;
					hurttime = 0;
				}
				if ( hurtsound == 3 ) {
					hurtsound = 0;
					ishurt = false;
					hurttime = 0;
				}
			}
		}

	}

	/// <summary>
	/// Deadzone sets vida to 0 only outside enemy state 5, but the burn sound and effect play
	/// either way. Fire takes 200 and ArmaEnemigo 120 on entry, so with vida 1000 five Fire entries
	/// are fatal.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if ( other.tag == "Terrain" ) {
			this.grounded = true;
		}

		if (other.tag == "Deadzone") {
			if ( Enemigo.GetComponent<Enemy> ().estado != 5 ) {
				this.vida = 0;
			}
			this.Sonido.PlayOneShot (burn, 1.0f);
			this.burned.SetActive (true);
		}

		if (Enemigo.GetComponent<Enemy> ().estado != 5) {
			if (other.tag == "Fire" && Enemigo.GetComponent<Enemy> ().estado != 5 && atacado == false) {
				vida -= 200;
				this.atacado = true;
				if (ishurt == false) {
					if (hurtsound == 0) {
						this.Sonido.PlayOneShot (Voice6, 1.0f);
						this.ishurt = true;
					} 
					if (hurtsound == 2) {
						this.Sonido.PlayOneShot (Voice7, 1.0f);
						this.ishurt = true;
					}
				}
			}

			if (other.tag == "ArmaEnemigo" && Enemigo.GetComponent<Enemy> ().estado != 5 && atacado == false) {
				vida -= 120;
				this.atacado = true;
				if (ishurt == false) {
					if (hurtsound == 0) {
						this.Sonido.PlayOneShot (Voice6, 2.0f);
						this.ishurt = true;
					} 
					if (hurtsound == 2) {
						this.Sonido.PlayOneShot (Voice7, 2.0f);
						this.ishurt = true;
					}
				}
			}
		}
	}


	/// <summary>
	/// Fire drains 5 more each physics step of contact, even while atacado is set.
	/// </summary>
	void OnTriggerStay(Collider other){
		if (other.tag == "Terrain" ) {
			this.grounded = true;
		}


		if (Enemigo.GetComponent<Enemy> ().estado != 5) {

			if(Enemigo.GetComponent<Enemy> ().estado != 5 && other.tag == "Fire"){
				vida -= 5;
			}
		}
	}

	/// <summary>
	/// Exit allows the next hit and moves hurtsound from 0 to 1 or from 2 to 3 while hurt, which
	/// FixedUpdate finishes.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if ( other.tag == "Terrain" ) {
			this.grounded = false;
		}

		if ( other.tag == "ArmaEnemigo" ) {
			this.atacado = false;
			if ( ishurt == true ) {
				if ( hurtsound == 0 ) {
					hurtsound = 1;
				}
				if ( hurtsound == 2 ) {
					hurtsound = 3;
				}
			}
		}

		if ( other.tag == "Fire" ) {			
			atacado = false;
			if ( ishurt == true ) {
				if ( hurtsound == 0 ) {
					hurtsound = 1;
				}
				if ( hurtsound == 2 ) {
					hurtsound = 3;
				}
			}
		}
	}

	/// <summary>
	/// Speed that a constant downward acceleration of gravity slows to zero after rising
	/// jumpHeight.
	/// </summary>
	float CalculateJumpVerticalSpeed () {
		return Mathf.Sqrt (2 * jumpHeight * gravity);
	}
}
