/*
 * Drives a boss enemy as a state machine in estado, ticking once per physics step. Each tick it
 * steers a NavMeshAgent toward CurrentTarget, redraws a health bar, and every 140 to 159 ticks
 * picks a new state. States 0 and 1 idle or chase, 2 and 3 are spin attacks after a wind-up, 4
 * sets LeaveRocks.lanzar to drop rocks, and 5 is death. Trigger contacts with "ArmaPlayer" objects
 * lower vida, and at zero the death state plays out, fades the screen through ControlAlpha and
 * loads the "Winner" scene. Flags such as sonar, invocar and antelacion make sounds, rock drops
 * and wind-ups happen once per chosen state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {

    public GameObject Personaje;
    /// <summary>
    /// 0 idle, 1 chase, 2 spin in place, 3 spin while chasing, 4 rock summon, 5 dead; Start sets 1.
    /// </summary>
    public int estado;
    public UnityEngine.NavMeshAgent selfNavigation;
    public GameObject Rocas;
    public GameObject EfectosgiroR;
    public GameObject EfectosgiroL;
    public BoxCollider BoxColliderRight;
    public BoxCollider BoxColliderLeft;
    public float Speed;
    public float RotationSpeed;
    public GameObject CurrentTarget;
    public float walkspeed;
    public float runspeed;
    public float velocidadrotacion;
    public bool AtaqueGiro;
    public int timer;
    public int timeduration;
    public bool invocar;
    public int vida;
    public int initialvida;
    public Image barravida;
    public bool atacado;
    public int EspecialAttacks;
    public GameObject Explote;
    public GameObject Congratulations;
    public AudioClip Voice1;
    public AudioClip Voice2;
    public AudioClip Noise1;
    public AudioClip Noise2;
    public AudioClip deadsound;
    AudioSource Audio;
    public bool sonar;
    public GameObject oscurecedor;
    public bool antelacion;
    public int tiempoantelacion;
    public GameObject greenparticles;
    public int timeranticip;

    // Use this for initialization
    void Start () {
        Audio = gameObject.GetComponent<AudioSource>();
        estado = 1;
        selfNavigation = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
        selfNavigation.destination = (CurrentTarget.transform.position);
        // The starting vida becomes the health bar's divisor, so it must be nonzero when Start
        // runs.
        initialvida = vida;
        EspecialAttacks = 0;
	}
	
	// Update is called once per frame
	void FixedUpdate () {

        // The width is computed in integer arithmetic before conversion: with initialvida 100 and
        // vida 75 it is 7725 / 100 = 77, out of a full 103.
        barravida.GetComponent<RectTransform>().sizeDelta = new Vector2(vida * 103 / initialvida, 4.4f);
        selfNavigation.destination = (CurrentTarget.transform.position);

        // The state block below writes Speed and RotationSpeed after this copy, so a state's
        // speeds reach the agent on the following tick.
        selfNavigation.speed = Speed;
        selfNavigation.angularSpeed = RotationSpeed;

        timer += 1;

        // Only timer == timeduration + 1 passes this test, so the state is chosen once per cycle;
        // with timeduration 150 the choice happens at tick 151 and the reset below at tick 152.
        if(timer > timeduration && timer < timeduration + 2)
        {
            // Raising antelacion makes states 2 and 3 run a wind-up of tiempoantelacion ticks with
            // greenparticles shown before the spin starts.
            antelacion = true;

            if (sonar == true)
            {
                // Clearing sonar as the state is picked lets the next attack play its sound once.
                sonar = false;
            }

            if (AtaqueGiro == false)
            {
               
                if(invocar == true)
                {
                    invocar = false;
                }

                // Random.Range with ints excludes the maximum, so from idle any of states 1 to 4
                // can follow, and from chase only the attacks 2 to 4.
                if (estado == 0)
                {
                    estado = Random.Range(1, 5);
                }
                else if (estado == 1)
                {
                    estado = Random.Range(2, 5);
                }
            }

            if (AtaqueGiro == true)
            {
                if (invocar == true)
                {
                    invocar = false;
                }

                // An attack state that has set AtaqueGiro is replaced by idle or chase (0 or 1),
                // not by another attack.
                if (estado == 2 || estado == 3 || estado == 4)
                {
                    estado = Random.Range(0, 2);
                }
            }
        }

        if(timer > timeduration + 1)
        {
            // The new cycle length is 140 to 159 ticks, since the int maximum is excluded.
            timeduration = Random.Range(140, 160);
            timer = 0;
        }

        if(AtaqueGiro == false)
        {
            // Outside attacks the enemy flips between idle and chase by comparing the agent's
            // remaining path with its stopping distance; equal values keep the current state.
            if (selfNavigation.remainingDistance < selfNavigation.stoppingDistance && estado == 1)
            {
                estado = 0;
            }

            if (selfNavigation.remainingDistance > selfNavigation.stoppingDistance && estado == 0)
            {
                estado = 1;
            }
        }

        // Death (5) skips every per-state block; it is handled after vida is checked below.
        if(estado != 5)
        {

            if (estado == 0)
            {
                //QUIETO
                selfNavigation.velocity = new Vector3(0, 0, 0);
                AtaqueGiro = false;
                Personaje.GetComponent<Animation>().CrossFade("idle", 0.2f);
                Personaje.GetComponent<Animation>()["idle"].speed = 1;
                Speed = -1;
                RotationSpeed = 0;
                EfectosgiroL.SetActive(false);
                EfectosgiroR.SetActive(false);
                BoxColliderRight.enabled = false;
                BoxColliderLeft.enabled = false;
                sonar = false;
                invocar = false;
            }
            if (estado == 1)
            {
                //perseguir
                selfNavigation.destination = (CurrentTarget.transform.position);
                AtaqueGiro = false;
                Personaje.GetComponent<Animation>().CrossFade("walk", 0.2f);
                Personaje.GetComponent<Animation>()["walk"].speed = 1;
                Speed = runspeed;
				RotationSpeed = velocidadrotacion;
                EfectosgiroL.SetActive(false);
                EfectosgiroR.SetActive(false);
                BoxColliderRight.enabled = false;
                BoxColliderLeft.enabled = false;
                invocar = false;
            }

            if (estado == 2)
            {
                //girar quieto
                selfNavigation.velocity = new Vector3(0, 0, 0);
                Speed = -1;

                // The wind-up counts timeranticip from the choice tick; with tiempoantelacion 30
                // the spin starts in the same tick that timeranticip reaches 30, and the counter
                // is then reset to 0.
                if(antelacion == true)
                {
                    timeranticip = timeranticip + 1;
                    greenparticles.SetActive(true);
                    if (timeranticip >= tiempoantelacion)
                    {
                        antelacion = false;
                    }
                }
                if(antelacion == false)
                {
                    greenparticles.SetActive(false);
                    timeranticip = 0;
                    // Setting AtaqueGiro stops the idle/chase distance switch and makes the next
                    // choice return to state 0 or 1.
                    AtaqueGiro = true;
                    Personaje.GetComponent<Animation>().CrossFade("spin", 0.2f);
                    Personaje.GetComponent<Animation>()["spin"].speed = 1;
                    RotationSpeed = 0;
                    EfectosgiroL.SetActive(true);
                    EfectosgiroR.SetActive(true);
                    BoxColliderRight.enabled = true;
                    BoxColliderLeft.enabled = true;
                    invocar = false;

                    // sonar limits the noise and voice to one play per chosen attack; it is
                    // cleared when the next state is chosen.
                    if (sonar == false)
                    {
                        Audio.PlayOneShot(Noise1, 1);
                        Audio.PlayOneShot(Voice1, 3);
                        sonar = true;
                    }
                }
            }

            if (estado == 3)
            {
                //girar moviendose lentamente
                selfNavigation.destination = (CurrentTarget.transform.position);
                Speed = runspeed;
				RotationSpeed = velocidadrotacion;

                // In state 3 the enemy keeps chasing at runspeed during the wind-up, playing the
                // walk animation, then switches to the walking spin.
                if (antelacion == true)
                {
                    Personaje.GetComponent<Animation>().CrossFade("walk", 0.2f);
                    Personaje.GetComponent<Animation>()["walk"].speed = 1;
                    timeranticip = timeranticip + 1;
                    greenparticles.SetActive(true);
                    if (timeranticip >= tiempoantelacion)
                    {
                        antelacion = false;
                    }
                }

                if (antelacion == false)
                {
                    greenparticles.SetActive(false);
                    timeranticip = 0;
                    AtaqueGiro = true;
                    Personaje.GetComponent<Animation>().CrossFade("walkspin", 0.2f);
                    Personaje.GetComponent<Animation>()["walkspin"].speed = 1;
                    EfectosgiroL.SetActive(true);
                    EfectosgiroR.SetActive(true);
                    BoxColliderRight.enabled = true;
                    BoxColliderLeft.enabled = true;
                    invocar = false;

                    if (sonar == false)
                    {
                        Audio.PlayOneShot(Noise1, 1);
                        Audio.PlayOneShot(Voice1, 3);
                        sonar = true;
                    }
                }
            }

            // The summon has no wind-up and keeps both box colliders off, unlike the spin states.
            if(estado == 4)
            {
                Speed = 0;

                if (sonar == false)
                {
                    Audio.PlayOneShot(Voice2, 3);
                    sonar = true;
                }

                AtaqueGiro = true;
                Personaje.GetComponent<Animation>().CrossFade("invoque", 0.2f);
                Personaje.GetComponent<Animation>()["invoque"].speed = 1;
                EfectosgiroL.SetActive(true);
                EfectosgiroR.SetActive(true);
                BoxColliderRight.enabled = false;
                BoxColliderLeft.enabled = false;

                // invocar lets the rock drop be requested once per summon; it is cleared at the
                // next state choice, and LeaveRocks clears lanzar after spawning.
                if (invocar == false)
                {
                    Rocas.GetComponent<LeaveRocks>().lanzar = true;
                    invocar = true;
                }
            }
        }
       

        // Once vida is zero or below this runs every tick, and the state choices above only act on
        // states 0 to 4, so state 5 is never left.
        if (vida <= 0)
        {
            estado = 5;
        }

        if (estado == 5)
        {
            if (sonar == false)
            {
                Audio.PlayOneShot(deadsound, 2);
                sonar = true;
            }

            Speed = 0;
            AtaqueGiro = false;
            EfectosgiroL.SetActive(false);
            EfectosgiroR.SetActive(false);
            greenparticles.SetActive(false);
            BoxColliderRight.enabled = false;
            BoxColliderLeft.enabled = false;
            invocar = false;
            Personaje.GetComponent<Animation>().CrossFade("dead", 0.2f);
            Personaje.GetComponent<Animation>()["dead"].speed = 1;
            Congratulations.SetActive(true);
            Explote.SetActive(true);

            // The dead clip's playback time in seconds paces the ending: after 8 seconds the
            // overlay starts fading in by 0.02 alpha per frame, and after 10 seconds the "Winner"
            // scene loads.
            if(Personaje.GetComponent<Animation>()["dead"].time > 8){
                oscurecedor.GetComponent<ControlAlpha>().opaco = true;
            }

            if (Personaje.GetComponent<Animation>()["dead"].time > 10)
            {
                SceneManager.LoadScene("Winner");
            }
            

        }
    }

    /// <summary>
    /// Each entry of an "ArmaPlayer" collider removes 25 health, so vida 100 takes four hits;
    /// atacado ignores further entries until such a collider exits.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ArmaPlayer" && atacado == false)
        {

            vida = vida - 25;
            atacado = true;

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "ArmaPlayer")
        {
            atacado = false;
        }
    }

}
