/*
 * Models a breakable block that counts down hits from the ball. Each collision with an object
 * tagged Palla lowers hit, refreshes the number shown in HitText and recolours the sprite through
 * settacolore, then checkhit removes the block when the count runs out. Removal plays a sound,
 * spawns a short particle burst where the block stood and adds score, all through the shared
 * GameManagerStatic.gameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloccoQuadrato : MonoBehaviour {

    /// <summary>
    /// Hits left before the block breaks, set per block in the Inspector; it is both the displayed
    /// number and the key for the colour bands.
    /// </summary>
    public int hit;
    public int posizioneO;
    public int posizioneV;

    /// <summary>
    /// Label on the block that always shows the current hit count.
    /// </summary>
    public Text HitText;

    public SpriteRenderer Blocco;

    private int doublesi;

    /// <summary>
    /// Colour channels kept as bytes so they feed Color32 directly, where 255 is full intensity.
    /// </summary>
    private byte r, g, b, a;

    private Color tempcolor;

    /// <summary>
    /// Prefab cloned for the break effect; each clone is destroyed three seconds after it starts.
    /// </summary>
    public ParticleSystem dieEffectsPrefab;

    public Material PartMat;

    public int tipoblocco = 1;

    // Use this for initialization
    void Start () {

        // Colour and label are set once on start so the block reflects its Inspector hit value
        // before any collision.
        settacolore();
        HitText.text = hit.ToString();


    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D col)
    {
        // Only balls count; contact with an object of any other tag leaves the block untouched.
        if (col.gameObject.tag == "Palla")
        {

            // Each separate ball contact removes one hit, and the label is rewritten right away so
            // the shown number matches the count.
            hit--;

            HitText.text = hit.ToString();

            // settacolore runs before checkhit, so a block brought to zero is first given the
            // fallback colour and then destroyed in the same call.
            settacolore();

            checkhit();

        }

    }

    /// <summary>
    /// Maps hit to a colour in bands two hits wide, checked from low to high. From 1 to 42 red
    /// stays at 255 while green and blue fall together by 5 per band, from 100 down to 0, so
    /// stronger blocks look a deeper red. From 43 to 142 red falls and blue rises by 5 per band,
    /// shifting through purple toward blue. Alpha is 255 in every branch.
    /// </summary>
    void settacolore ()
    {

        // Example: hit 1 or 2 gives (255, 100, 100, 255), the palest colour in the table.
        if (hit >= 1 && hit <= 2)
        {
            r = 255;
            g = 100;
            b = 100;
            a = 255;


        }
        else if (hit >= 3 && hit <= 4)
        {
            r = 255;
            g = 95;
            b = 95;
            a = 255;


        }
        else if (hit >= 5 && hit <= 6)
        {
            // Example: hit 6 lands here, since 5 <= 6 <= 6, giving (255, 90, 90).
            r = 255;
            g = 90;
            b = 90;
            a = 255;


        }

        else if (hit >= 7 && hit <= 8)
        {
            r = 255;
            g = 85;
            b = 85;
            a = 255;


        }

        else if (hit >= 9 && hit <= 10)
        {
            r = 255;
            g = 80;
            b = 80;
            a = 255;


        }

        else if (hit >= 11 && hit <= 12)
        {
            r = 255;
            g = 75;
            b = 75;
            a = 255;


        }

        else if (hit >= 13 && hit <= 14)
        {
            r = 255;
            g = 70;
            b = 70;
            a = 255;


        }

        else if (hit >= 15 && hit <= 16)
        {
            r = 255;
            g = 65;
            b = 65;
            a = 255;


        }

        else if (hit >= 17 && hit <= 18)
        {
            r = 255;
            g = 60;
            b = 60;
            a = 255;


        }

        else if (hit >= 19 && hit <= 20)
        {
            r = 255;
            g = 55;
            b = 55;
            a = 255;


        }

        else if (hit >= 21 && hit <= 22)
        {
            r = 255;
            g = 50;
            b = 50;
            a = 255;


        }

        else if (hit >= 23 && hit <= 24)
        {
            r = 255;
            g = 45;
            b = 45;
            a = 255;


        }

        else if (hit >= 25 && hit <= 26)
        {
            r = 255;
            g = 40;
            b = 40;
            a = 255;


        }

        else if (hit >= 27 && hit <= 28)
        {
            r = 255;
            g = 35;
            b = 35;
            a = 255;


        }

        else if (hit >= 29 && hit <= 30)
        {
            r = 255;
            g = 30;
            b = 30;
            a = 255;


        }

        else if (hit >= 31 && hit <= 32)
        {
            r = 255;
            g = 25;
            b = 25;
            a = 255;


        }

        else if (hit >= 33 && hit <= 34)
        {
            r = 255;
            g = 20;
            b = 20;
            a = 255;


        }

        else if (hit >= 35 && hit <= 36)
        {
            r = 255;
            g = 15;
            b = 15;
            a = 255;


        }

        else if (hit >= 37 && hit <= 38)
        {
            r = 255;
            g = 10;
            b = 10;
            a = 255;


        }

        else if (hit >= 39 && hit <= 40)
        {
            r = 255;
            g = 5;
            b = 5;
            a = 255;


        }

        else if (hit >= 41 && hit <= 42)
        {
            // Hits 41 and 42 reach pure red (255, 0, 0); past this band the red channel starts to
            // fall instead.
            r = 255;
            g = 0;
            b = 0;
            a = 255;


        }



        else if (hit >= 43 && hit <= 44)
        {
            // First band of the second ramp: red drops to 250 while blue comes back at 5.
            r = 250;
            g = 0;
            b = 5;
            a = 255;


        }

        else if (hit >= 45 && hit <= 46)
        {
            r = 245;
            g = 0;
            b = 10;
            a = 255;


        }

        else if (hit >= 47 && hit <= 48)
        {
            r = 240;
            g = 0;
            b = 15;
            a = 255;


        }

        else if (hit >= 49 && hit <= 50)
        {
            r = 235;
            g = 0;
            b = 20;
            a = 255;


        }

        else if (hit >= 51 && hit <= 52)
        {
            r = 230;
            g = 0;
            b = 25;
            a = 255;


        }

        else if (hit >= 53 && hit <= 54)
        {
            r = 225;
            g = 0;
            b = 30;
            a = 255;


        }

        else if (hit >= 55 && hit <= 56)
        {
            r = 220;
            g = 0;
            b = 35;
            a = 255;


        }

        else if (hit >= 57 && hit <= 58)
        {
            r = 215;
            g = 0;
            b = 40;
            a = 255;


        }

        else if (hit >= 59 && hit <= 60)
        {
            r = 210;
            g = 0;
            b = 45;
            a = 255;


        }

        else if (hit >= 61 && hit <= 62)
        {
            r = 205;
            g = 0;
            b = 50;
            a = 255;


        }

        else if (hit >= 63 && hit <= 64)
        {
            r = 200;
            g = 0;
            b = 55;
            a = 255;


        }

        else if (hit >= 65 && hit <= 66)
        {
            r = 195;
            g = 0;
            b = 60;
            a = 255;


        }

        else if (hit >= 67 && hit <= 68)
        {
            // Example: hit 67 falls in this band and gives (190, 0, 65).
            r = 190;
            g = 0;
            b = 65;
            a = 255;


        }

        else if (hit >= 69 && hit <= 70)
        {
            r = 185;
            g = 0;
            b = 70;
            a = 255;


        }

        else if (hit >= 71 && hit <= 72)
        {
            r = 180;
            g = 0;
            b = 75;
            a = 255;


        }

        else if (hit >= 73 && hit <= 74)
        {
            r = 175;
            g = 0;
            b = 80;
            a = 255;


        }

        else if (hit >= 75 && hit <= 76)
        {
            r = 170;
            g = 0;
            b = 85;
            a = 255;


        }

        else if (hit >= 77 && hit <= 78)
        {
            r = 165;
            g = 0;
            b = 90;
            a = 255;


        }

        else if (hit >= 79 && hit <= 80)
        {
            r = 160;
            g = 0;
            b = 95;
            a = 255;


        }

        else if (hit >= 81 && hit <= 82)
        {
            r = 155;
            g = 0;
            b = 100;
            a = 255;


        }

        else if (hit >= 83 && hit <= 84)
        {
            r = 150;
            g = 0;
            b = 105;
            a = 255;


        }

        else if (hit >= 85 && hit <= 86)
        {
            r = 145;
            g = 0;
            b = 110;
            a = 255;


        }

        else if (hit >= 87 && hit <= 88)
        {
            r = 140;
            g = 0;
            b = 115;
            a = 255;


        }

        else if (hit >= 89 && hit <= 90)
        {
            r = 135;
            g = 0;
            b = 120;
            a = 255;


        }

        else if (hit >= 91 && hit <= 92)
        {
            r = 130;
            g = 0;
            b = 125;
            a = 255;


        }

        else if (hit >= 93 && hit <= 94)
        {
            r = 125;
            g = 0;
            b = 130;
            a = 255;


        }

        else if (hit >= 95 && hit <= 96)
        {
            r = 120;
            g = 0;
            b = 135;
            a = 255;


        }

        else if (hit >= 97 && hit <= 98)
        {
            r = 115;
            g = 0;
            b = 140;
            a = 255;


        }
        else if (hit >= 99 && hit <= 100)
        {
            // Example: hit 100 gives (110, 0, 145); blue has been above red since the 93 to 94
            // band.
            r = 110;
            g = 0;
            b = 145;
            a = 255;


        }

        else if (hit >= 101 && hit <= 102)
        {
            r = 105;
            g = 0;
            b = 150;
            a = 255;


        }

        else if (hit >= 103 && hit <= 104)
        {
            r = 100;
            g = 0;
            b = 155;
            a = 255;


        }

        else if (hit >= 105 && hit <= 106)
        {
            r = 95;
            g = 0;
            b = 160;
            a = 255;


        }

        else if (hit >= 107 && hit <= 108)
        {
            r = 90;
            g = 0;
            b = 165;
            a = 255;


        }

        else if (hit >= 109 && hit <= 110)
        {
            r = 85;
            g = 0;
            b = 170;
            a = 255;


        }

        else if (hit >= 111 && hit <= 112)
        {
            r = 80;
            g = 0;
            b = 175;
            a = 255;


        }

        else if (hit >= 113 && hit <= 114)
        {
            r = 75;
            g = 0;
            b = 180;
            a = 255;


        }

        else if (hit >= 115 && hit <= 116)
        {
            r = 70;
            g = 0;
            b = 185;
            a = 255;


        }

        else if (hit >= 117 && hit <= 118)
        {
            r = 65;
            g = 0;
            b = 190;
            a = 255;


        }

        else if (hit >= 119 && hit <= 120)
        {
            r = 60;
            g = 0;
            b = 195;
            a = 255;


        }

        else if (hit >= 121 && hit <= 122)
        {
            r = 55;
            g = 0;
            b = 200;
            a = 255;


        }

        else if (hit >= 123 && hit <= 124)
        {
            r = 50;
            g = 0;
            b = 205;
            a = 255;


        }

        else if (hit >= 125 && hit <= 126)
        {
            r = 45;
            g = 0;
            b = 210;
            a = 255;


        }

        else if (hit >= 127 && hit <= 128)
        {
            r = 40;
            g = 0;
            b = 215;
            a = 255;


        }

        else if (hit >= 129 && hit <= 130)
        {
            r = 35;
            g = 0;
            b = 220;
            a = 255;


        }

        else if (hit >= 131 && hit <= 132)
        {
            r = 30;
            g = 0;
            b = 225;
            a = 255;


        }

        else if (hit >= 133 && hit <= 134)
        {
            r = 25;
            g = 0;
            b = 230;
            a = 255;


        }

        else if (hit >= 135 && hit <= 136)
        {
            r = 20;
            g = 0;
            b = 235;
            a = 255;


        }

        else if (hit >= 137 && hit <= 138)
        {
            r = 15;
            g = 0;
            b = 240;
            a = 255;


        }

        else if (hit >= 139 && hit <= 140)
        {
            r = 10;
            g = 0;
            b = 245;
            a = 255;


        }

        else if (hit >= 141 && hit <= 142)
        {
            // Last explicit band, hit 141 or 142, giving (5, 0, 250).
            r = 5;
            g = 0;
            b = 250;
            a = 255;


        }

        else 
        {
            // Fallback pure blue, reached by any hit above 142 and also by hit 0 or below, since
            // no band covers those values.
            r = 0;
            g = 0;
            b = 255;
            a = 255;


        }



        // Assigning SpriteRenderer.color tints the sprite; the channels from the chosen band are
        // packed into one Color32.
        Blocco.color = new Color32(r, g, b, a);



    }

    /// <summary>
    /// Breaks the block once hit has fallen to exactly zero; any other value leaves it in place.
    /// </summary>
    void checkhit ()
    {

        if (hit == 0)
        {
            // Sound, effect and score all go through the shared GameManagerStatic.gameManager
            // reference rather than a field on this block.
            GameManagerStatic.gameManager.PlaySoundKick();



            // Destroy takes effect at the end of the frame, so the code after it still runs and
            // can read this object's position to place the effect.
            Destroy(gameObject);

                // spawn effect 
             ParticleSystem ps = Instantiate(dieEffectsPrefab);

                // position
                ps.transform.position = gameObject.transform.position;
                
                // start effect
                ps.Play();
            
             // The effect is a separate object, so it outlives the block and is removed on its own
             // after three seconds.
             Destroy(ps.gameObject, 3);

                // add score
            GameManagerStatic.gameManager.Punteggio();



        }





    }


}
