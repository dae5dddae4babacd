/*
 * Runs the launch pad: the player drags it sideways on a touch screen to aim, and releasing the
 * touch fires a volley of balls. Awake loads the chosen ball skin from the shop save and Start
 * picks the matching prefab. Update tracks touches through Began, Moved and Ended, gating
 * everything on areaok, the static Gamestate string and Pause.isPaused; Ended schedules LaunchBall
 * through InvokeRepeating, which spawns one ball per call until the count reaches zero.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour
{
    Vector2 playerPosition;

    public GameObject CloseButton;

    public GameObject GameManager;
    public GameObject PallaTraiettoria;
    public GameObject PlayerVsiuale;

    public GameObject AnnullaTiro;

    GameObject Palla01;

    /// <summary>
    /// Static launch permission read at touch end; a shot starts only while it equals 1.
    /// </summary>
    public static int possLancPall = 1;

    GameObject PrePalla;
    public GameObject PrePallaWhite;
    public GameObject PrePallaRed;
    public GameObject PrePallaBlack;
    public GameObject PrePallaYellow;
    public GameObject PrePallaBlu;

    public int myLayer = 12;

    float angle;

    public Transform direction;
    public static string Gamestate;
    Vector2 screenPos;
    Vector2 positionpad;
    Vector2 dir;

    LineRenderer line;
    public GameObject Laser;

    private int pallelivello;

    private int Palleingioco;
    public GameManager Gamemanager;

    private float Velocity;
    private float Space;


    public Text TextNumeroPalle;

    public string Ball_Active;

    void Awake()
    {
        // The save must be read before Start, because Start maps Ball_Active to a prefab.
        LoadShop();     

            this.gameObject.layer = 9;
        // Rest position that Positionzero restores and that Start converts to screen space.
        playerPosition = transform.position;
        Gamestate = "Normal";
        pallelivello = 0;

        //ADD Line Renderer for trajectory from gameObject Laser

        line = Laser.GetComponent<LineRenderer>();

    }

    void Start()
    {
        // Only the y of this screen point is used later, to pin the drag to the pad's own row.
        screenPos = Camera.main.WorldToScreenPoint(playerPosition);

        Palleingioco = GameObject.Find("GameManager").GetComponent<GameManager>().Rigo - 2;

        TextNumeroPalle.text = Palleingioco.ToString();



            // If Ball_Active matches no case, PrePalla stays unassigned.
            switch (Ball_Active)
            {
                case "Ball_White":
                    PrePalla = PrePallaWhite;
                    break;

                case "Ball_Red":
                    PrePalla = PrePallaRed;
                    break;

                case "Ball_Black":
                    PrePalla = PrePallaBlack;
                    break;

                case "Ball_Yellow":
                    PrePalla = PrePallaYellow;
                    break;

                case "Ball_Blu":
                    PrePalla = PrePallaBlu;
                    break;

            }


        

    }
    public void Positionzero()
    {

        transform.position = playerPosition;

    }

    public void laseroff()
    {
        
            PallaTraiettoria.SetActive(false);

            //Spegni Line0
            line.enabled = false;

        


    }

    public void LoadShop()
    {



        // Without a save file Ball_Active keeps its Inspector value.
        if (File.Exists(Application.persistentDataPath
                     + "/playerShop.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter { Binder = new ShopDataBinder() };
            using FileStream file =
                       File.Open(Application.persistentDataPath
                       + "/playerShop.dat", FileMode.Open);
            ShopData data = (ShopData)bf.Deserialize(file);
            file.Close();

                Ball_Active = data.Ball_Active;

            }
    }


    private bool areaok;

    void Update()
    {

        // how many fingers are touching my screen

        int tocchi = Input.touchCount;

        if (tocchi > 0)
        {

            // loop monitors for new fingers and get their infos


            for (int i = 0; i < tocchi; i++)
            {

                // this is the current touch

                Touch tocco = Input.GetTouch(i);



                // check the tocco phase

                switch (tocco.phase)
                {
                    case TouchPhase.Began:

                        RaycastHit2D hitinfo;

                        //crea il raggio di hit

                        hitinfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(tocco.position), Vector2.zero);

                        // The ray has zero direction, so it tests only the touched point; a drag
                        // counts only if it began on this pad's collider.
                        if (hitinfo.collider == gameObject.GetComponent<Collider2D>())

                        { areaok = true; }





                        break;


                    case TouchPhase.Moved:

                        if (Gamestate == "Normal" && Pause.isPaused == false && areaok == true)

                        {
                            // While aiming, the cancel button is moved on screen at x 0; Ended
                            // moves it back out to x 125.
                            AnnullaTiro.transform.position = new Vector2(0, AnnullaTiro.transform.position.y);

                            positionpad = Camera.main.ScreenToWorldPoint(new Vector2(tocco.position.x, screenPos.y));

                            // limita movimento sul asse X di pad 

                            positionpad.x = Mathf.Clamp(positionpad.x, -40, 40);



                            // pad position     

                            transform.position = positionpad;

                            dir = transform.position;
                            // Atan2 of the pad's world x against minus its y gives radians, scaled
                            // by 140 into the Z rotation. Example: a pad at x 0 with a negative y
                            // gives Atan2(0, positive) = 0, so angle 0 and balls go straight up.
                            angle = Mathf.Atan2(dir.x, -dir.y) * 140;


                            PlayerVsiuale.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);



                        }

                        break;


                    case TouchPhase.Ended:



                        if (areaok == true)

                        {


                            // tiroannullato is true while the pointer is over the cancel button,
                            // and then the release only puts the button away.
                            if (CloseButton.GetComponent<AnnullaTiro>().tiroannullato == false)



                            {


                                if (Gamestate == "Normal" && Pause.isPaused == false && possLancPall == 1)
                                {


                                    // spegni trajectory e rimetti in posizione pad

                                    AnnullaTiro.transform.position = new Vector2(125, AnnullaTiro.transform.position.y);

                                    laseroff();


                                    // A bought double shot doubles the volley: with Rigo 7 that is
                                    // 10 balls instead of 5.
                                    if (DoubleBall.instance.doubleballYeS == 1)






                                    { Palleingioco = (GameManager.GetComponent<GameManager>().Rigo - 2) * 2; }


                                    if (DoubleBall.instance.doubleballYeS == 0)







                                    { Palleingioco = GameManager.GetComponent<GameManager>().Rigo - 2; }




                                    pallelivello = Palleingioco;


                                    // Sets the spacing and speed that InvokeRepeating and
                                    // LaunchBall read next, so it must run first.
                                    velocityBall();

                                    // repeat launch ball based space

                                    InvokeRepeating("LaunchBall", 0f, Space);



                                }

                            }

                            else


                            { AnnullaTiro.transform.position = new Vector2(125, AnnullaTiro.transform.position.y); }

                        }

                        // Reset after every release, so each new drag must again begin on the pad.
                        areaok = false;

                        break;


                }

            }

        }
    }



    private void LaunchBall()
    {

        // Leaving Normal blocks further aiming and launches until Gamestate is set back elsewhere.
        Gamestate = "LaunchBalls";

        Palla01 = Instantiate(PrePalla);

        Palla01.layer = myLayer;

       Palla01.GetComponent<Rigidbody2D> ().transform.position = this.transform.position;

        // Velocity follows the aim: the visual's rotation turns Vector2.up, scaled by Velocity.
        Palla01.GetComponent<Rigidbody2D>().velocity = PlayerVsiuale.transform.rotation * Vector2.up * Velocity;


        Palleingioco--;

        TextNumeroPalle.text = Palleingioco.ToString();

        //add launch ball to the gamemanager count

        Gamemanager.CountPalle++;



        // At zero the repeat stops; 10 balls at 0.06 s spacing leave over about 0.54 s, the first
        // at once.
        if (Palleingioco == 0)
        {

            CancelInvoke("LaunchBall");


        }

        // special activation


        if (DoubleBall.instance.doubleballYeS == 1)


        {
            // The double flag is cleared after the first ball, since the count was already fixed
            // at release.
            DoubleBall.instance.doubleballYeS = 0;


        }


    }


    private void velocityBall()
    {

        	Space = 0.06f;
        	Velocity = 110;




    }

}
