/*
 * Drives the heart scene's morphs each frame from one value, period, read from the flow
 * oscilloscope, plus slider values held in Provider. Awake and Start find the blood controller,
 * the spark emitter and, in micro mode, the particle objects by name. Update picks the
 * oscilloscope curve state (heart attack, flatline or normal). It then feeds period and the
 * sliders into each assigned MegaMorph group and sends counts, scales and narrowing to the blood
 * controller through SendMessage. tempPeriod and tempMicronutrients are written at the very end of
 * Update, so earlier reads see the previous frame; a flatline returns before any of this.
 */
using UnityEngine;

public class AnimateHeart : MonoBehaviour
{
    public MegaMorph mm;
    public MegaMorph mn;
    public Oscilloscope oscEkg;
    public OscilloscopeAorta oscAorta;
    public OscilloscopeFlow osc;
    public MegaMorph[] mms;
    public ReizImpuls[] ri;
    public MegaMorph[] sch;
    public MegaMorph[] artery;
    public MegaMorph[] gewebe;
    public MegaMorph[] muskelzelle;
    public MegaMorph aorta;
    public MegaMorph ring;
    public MegaMorph[] ringe;
    public MegaMorph ring2;
    public MegaMorph[] ringe2;
    public MegaMorph ring3;
    public MegaMorph[] zelle;
    public float wasserschaden;
    /// <summary>
    /// One trigger threshold per entry of ri, compared against period in Update: 0.22 arms a spark,
    /// and 2 disarms it until the curve falls again.
    /// </summary>
    private float[] blitzVersatz;

    public MegaMorph heartcut_waterdamage1;
    public MegaMorph heartcut_waterdamage2;
    public MegaMorph heartcut_waterdamage3;
    public MegaMorph heartcut_waterdamage4;
    public MegaMorph heartcut_waterdamage5;
    public MegaMorph heartcut_waterdamage6;

    private GameObject[] billboard;
    private GameObject pc;
    private Component mp;
    public bool isMicro;
    public bool isArtero;


    private GameObject go;
    private Component bc;

    private GameObject go2;
    private Component blitzer;

    private int i;
    /// <summary>
    /// Current sample of the flow trace, about -1..1, or a random value while a heart attack is
    /// shown.
    /// </summary>
    private float period;
    /// <summary>
    /// Holds the previous frame's period at the top of Update; near the end it is briefly reused
    /// for the floored water damage value.
    /// </summary>
    private float tempPeriod;
    private float rand;
    /// <summary>
    /// Curve index last sent to the three oscilloscopes: 0 normal, 2 heart attack, 5 flatline.
    /// </summary>
    private int lastCurve;
    private bool blitz;
    /// <summary>
    /// Contraction amount used for the blood offset scale; it is set from mn and later overwritten
    /// from sch[0] in the same frame.
    /// </summary>
    private float pump;
    private float tempMicronutrients;
    private float tempCholesterin;
    private float alpha;
    private float tempAlpha;
    private Vector3 offsetScale;

    private void Awake()
    {
        // Both lookups go by object name and component type string; if either is missing the field
        // stays null, and later uses of bc and blitzer check for null.
        go = GameObject.Find("_BloodFlowController");
        if (go)
        {
            bc = go.GetComponent("BloodController");
        }

        go2 = GameObject.Find("BlitzEmitter");
        if (go2)
        {
            blitzer = go2.GetComponent("Blitzer");
        }
    }

    private void Start()
    {
        // Starts at 0, so the first frame with a positive period fires each active impulse.
        blitzVersatz = new float[ri.Length];

        if (isMicro)
        {
            // Billboards suchen
            billboard = new GameObject[8];
            billboard[0] = GameObject.Find("Billboard Mesh");
            // Index 0 has its own name; indices 1 to 7 look for "Billboard Mesh MicroParticle2"
            // through "...8" because of i + 1.
            for (int i = 1; i <= 7; i++)
            {
                billboard[i] = GameObject.Find("Billboard Mesh MicroParticle" + (i + 1));
            }

            // Partikel suchen
            if (billboard != null)
                pc = GameObject.Find("ParticleContainer");
            if (billboard != null)
            {
                GameObject child = GameObject.Find("_Start");
                if (child != null)
                {
                    mp = child.gameObject.GetComponent("ParticleMitochondrienEmitter");
                }
            }
        }
    }

    private void Update()
    {
        period = osc.GetHeartValue();

        if (Provider.isHeartAttack)
        {
            // herzinfarkt

            if (lastCurve != 2)
            {
                osc.setNewCurve(2);
                oscAorta.setNewCurve(2);
                oscEkg.setNewCurve(2);
                lastCurve = 2;
            }

            // Unless Provider.isFlattern is set, period is replaced each frame by a random value
            // from 0.2 to 0.9, so everything driven by it jitters.
            if (!Provider.isFlattern)
                period = Random.Range(0.2f, 0.9f);
        }
        else
        {
            if (Provider.isExitus)
            {
                // Flatlining
                if (lastCurve != 5)
                {
                    osc.setNewCurve(5);
                    oscAorta.setNewCurve(5);
                    oscEkg.setNewCurve(5);
                    lastCurve = 5;
                }

                // stop all
                if (bc != null)
                {
                    // The matching StopAll with false is sent when the normal curve returns.
                    bc.SendMessage("StopAll", true);
                }

                if (isMicro)
                {
                    // Each child of the particle container is expected to have a "_Start" child
                    // carrying the emitter component.
                    foreach (Transform child in pc.transform)
                    {
                        child.gameObject.transform.Find("_Start").gameObject.GetComponent("ParticleMitochondrienEmitter").SendMessage("StopAll", 10f);
                    }
                    if (blitzer != null)
                    {
                        print("fotze");
                        blitzer.SendMessage("SetNumSimultanousSpawns", 0f);
                    }
                }

                // Returning here skips every morph update and the end-of-frame bookkeeping, so
                // tempPeriod and tempMicronutrients keep their pre-flatline values until the state
                // ends.
                return;
            }

            // restart normal curve
            if ((lastCurve == 5 || lastCurve == 2))
            {
                osc.setNewCurve(BiologyFlow.NORMAL);
                oscAorta.setNewCurve(0);
                oscEkg.setNewCurve(0);

                // Flatlining stopped the blood and the emitters: the blood restarts and the particle
                // counts are sent again below.
                if (lastCurve == 5 && bc != null)
                    bc.SendMessage("StopAll", false);
                // -1 makes the change checks below see a change for any slider value other than
                // -1, so particle counts are resent on the first normal frame.
                tempMicronutrients = -1;

                lastCurve = 0;
            }
        }


        // A static field, so every OscilloscopeAorta instance shares this scale.
        OscilloscopeAorta.yScale = Provider.ejection * 1.2f;

        //fix because of oscilloscope distortion
        if (!Provider.isHeartAttack)
        {
            // A falling value above 0.2 is replaced by the previous one, so period only drops once
            // it reaches 0.2 or less. Example: previous 0.8, now 0.6, stays 0.8; now 0.15 passes.
            // The spark falling-edge test below can therefore only fire at 0.2 or under outside a
            // heart attack.
            if ((period - tempPeriod) < 0 && period > .2f)
                period = tempPeriod;
        }

        if (mm != null)
        {
            mm.SetAnim(period, Provider.ejection);
            mm.SetPercent(4,Provider.wasserschaden);
        }
        if (mn != null)
        {
            mn.SetAnim(period, Provider.ejection);
            mn.SetPercent(2, Provider.verkrampfung);
            // The offset scale for the blood reads pump later in this frame, before the sch blocks
            // overwrite it; without mn it uses the previous frame's sch value.
            pump = mn.GetPercent(0);
        }

        // Particle counts are resent only when the slider changed since last frame, or when the
        // beat restarts. tempMicronutrients is updated at the end of Update.
        if (isMicro && (Provider.micronutrients != tempMicronutrients))
        {
            if (mp != null)
            {
                // Micronutrients 50 gives Round(3) = 3 here and 700 spawns for the blitzer.
                mp.SendMessage("SetNum", Mathf.Round((Provider.micronutrients / 100) * 6));
            }
            if (blitzer != null)
            {
                blitzer.SendMessage("SetNumSimultanousSpawns", ((Provider.micronutrients / 100) * 1400));
            }
        }

        for (i = 0; i < mms.Length; i++)
        {
            // Entries 4 and 5 use a fixed ejection of 99; all others follow Provider.ejection.
            if (i > 3 && i < 6)
                mms[i].SetAnimLimited(period, 99f, 0.0001f, float.MaxValue);
            else
                mms[i].SetAnimLimited(period, Provider.ejection, 0.0001f, float.MaxValue);
            if (i == 0)
            {
                // Channel 2 takes the complement of channel 0 as just animated, so the two always
                // sum to 100: channel 0 at 30 gives 70.
                mms[0].SetPercent(2, 100f - mms[0].GetPercent(0));
            }
        }

        for (i = 0; i < ri.Length; i++)
        {
            // Entry 0 always sparks; the others only while Provider.isKammerBlitz is set, and
            // otherwise get uv_offset reset every frame.
            blitz = true;
            if (!Provider.isKammerBlitz && i > 0)
                blitz = false;

            if (blitz)
            {
                // A fall in period arms the threshold at 0.22; the first later frame above it sets
                // uv_offset and raises the threshold to 2, above any curve value, so each impulse
                // fires once per fall.
                if ((period - tempPeriod) < 0)
                {
                    blitzVersatz[i] = 0.22f;
                }
                if (period > blitzVersatz[i])
                {
                    ri[i].uv_offset = 0.001f;
                    blitzVersatz[i] = 2f;
                }
            }
            else
            {
                ri[i].uv_offset = 0.001f;
            }
        }
        // A non-empty sch is expected to hold at least six entries; the seventh is optional.
        if (sch.Length > 0)
        {
            // The three beat-timed channels share weights that sum to 100: 100 - 1.2 * cholesterin
            // - verkrampfung, 1.2 * cholesterin, and verkrampfung. Cholesterin 20 with
            // verkrampfung 10 gives 66, 24 and 10.
            sch[0].SetAnimNew(1, period * 1.6334f, 100f - Provider.cholesterin * 1.2f - Provider.verkrampfung);
            sch[0].SetAnimNew(2, period * 1.6334f, Provider.cholesterin * 1.2f);
            sch[0].SetAnimNew(3, period * 1.6334f, Provider.verkrampfung);
            // Channel 0 gets a time that follows verkrampfung, not the beat: verkrampfung 50 gives
            // 0.8167 at full weight.
            sch[0].SetAnimNew(0, Provider.verkrampfung / 100f * 1.6334f, 100f);

            sch[1].SetAnimNew(5, period * 1.6334f, 100f - Provider.cholesterin * 1.2f - Provider.verkrampfung);
            sch[1].SetAnimNew(6, period * 1.6334f, Provider.cholesterin * 1.2f);
            sch[1].SetAnimNew(7, period * 1.6334f, Provider.verkrampfung);
            // Stays 0 up to cholesterin 30 and rises twice as fast after: 55 gives 50, and 80 or
            // more gives 100.
            sch[1].SetPercent(1, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));
            sch[1].SetPercent(2, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));
            sch[1].SetPercent(3, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));
            sch[1].SetPercent(4, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));

            sch[1].SetAnimNew(0, Provider.verkrampfung / 100f * 1.6334f, 100f);
            sch[1].SetAnimNew(8, Provider.verkrampfung / 100f * 1.6334f, 100f);

            sch[2].SetAnimNew(5, period * 1.6334f, 100f - Provider.cholesterin * 1.2f - Provider.verkrampfung);
            sch[2].SetAnimNew(6, period * 1.6334f, Provider.cholesterin * 1.2f);
            sch[2].SetAnimNew(7, period * 1.6334f, Provider.verkrampfung);
            sch[2].SetPercent(1, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));
            sch[2].SetPercent(2, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));
            sch[2].SetPercent(3, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));
            sch[2].SetPercent(4, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));

            sch[2].SetAnimNew(0, Provider.verkrampfung / 100f * 1.6334f, 100f);
            sch[2].SetAnimNew(8, Provider.verkrampfung / 100f * 1.6334f, 100f);

            sch[3].SetAnimNew(5, period * 1.6334f, 100f - Provider.cholesterin * 1.2f - Provider.verkrampfung);
            sch[3].SetAnimNew(6, period * 1.6334f, Provider.cholesterin * 1.2f);
            sch[3].SetAnimNew(7, period * 1.6334f, Provider.verkrampfung);
            sch[3].SetPercent(1, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));
            sch[3].SetPercent(2, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));
            sch[3].SetPercent(3, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));
            sch[3].SetPercent(4, Mathf.Clamp((Provider.cholesterin - 30f) * 2, 0f, 100f));

            sch[3].SetAnimNew(0, Provider.verkrampfung / 100f * 1.6334f, 100f);
            sch[3].SetAnimNew(8, Provider.verkrampfung / 100f * 1.6334f, 100f);

            sch[4].SetAnimNew(1, period * 1.6334f, 100f - Provider.verkrampfung);
            sch[4].SetAnimNew(2, period * 1.6334f, Provider.verkrampfung);
            sch[4].SetAnimNew(0, Provider.verkrampfung / 100f * 1.6334f, 100f);

            sch[5].SetAnimNew(1, period * 1.6334f, 100f - Provider.verkrampfung);
            sch[5].SetAnimNew(2, period * 1.6334f, Provider.verkrampfung);
            sch[5].SetAnimNew(0, Provider.verkrampfung / 100f * 1.6334f, 100f);
            sch[5].SetAnimNew(3, Provider.verkrampfung / 100f * 1.6334f, 100f);

            if (sch.Length > 6)
            {
                sch[6].SetAnimNew(1, period * 1.6334f, 100f - Provider.cholesterin * 1.2f - Provider.verkrampfung);
                sch[6].SetAnimNew(2, period * 1.6334f, Provider.cholesterin * 1.2f);
                sch[6].SetAnimNew(3, period * 1.6334f, Provider.verkrampfung);
                sch[6].SetPercent(0, Provider.verkrampfung);
            }

            // all blood
            if (bc != null)
            {
                if (Provider.micronutrients != tempMicronutrients)
                {
                    bc.SendMessage("SetMicronutrientsCount", Mathf.Round((Provider.micronutrients / 100) * 6));
                }

                // Example verkrampfung 60, pump 40: x = 0.8, y = 1 - 0.6 - 0.3 = 0.1, z = 0.7; y
                // never goes below 0.05.
                offsetScale = new Vector3(1.0f - (Provider.verkrampfung / 300f), Mathf.Clamp(1f - (pump * 0.015f) - (Provider.verkrampfung / 200f), 0.05f, 1f),  1f - (Provider.verkrampfung / 200f));
                bc.SendMessage("SetOffsetScale", offsetScale);
                bc.SendMessage("SetFlowFrequency", Provider.pulse);

                // Verengung
                if (tempCholesterin != Provider.cholesterin)
                {
                    bc.SendMessage("SetVerengungLeftSide", Mathf.Clamp(((Provider.cholesterin - 30f) / 100f), 0f, 1f));
                    bc.SendMessage("SetVerengungRightSide", Mathf.Clamp(((Provider.cholesterin - 30f) / 100f), 0f, 1f));
                    tempCholesterin = Provider.cholesterin;
                }
            }
        }
        


        // Artero
        if (isArtero)
        {
            // alpha reaches 1 at cholesterin 25; 10 gives 0.4.
            alpha = Mathf.Clamp(((Provider.cholesterin /100 ) * 4f), 0f, 1f);
            float newAlpha = alpha;

            // A jump from exactly 1 straight to 0 is held at 1 for one frame; tempAlpha stores the
            // unheld value, so 0 passes on the next frame.
            if (alpha == 0 && tempAlpha == 1)
                alpha = 1;

            if (sch.Length > 0)
            {
                sch[3].GetComponent<TextureChanger>().SendMessage("setAlpha", alpha);
            }

            if (bc != null)
            {
                // Both counts are sent every frame. SendMessage runs the receiver at once, so this
                // micronutrient count (50 gives 6, capped at 6) replaces the rounded count sent
                // earlier in the frame.
                bc.SendMessage("SetCholesterinCount", Provider.cholesterin / 100 * 5);
                bc.SendMessage("SetMicronutrientsCount", Mathf.Clamp(((Provider.micronutrients / 100) * 12f), 0f, 6f));
            }
            if (sch.Length > 0)
            {
                // This pump is what the offset scale reads next frame when mn is unset; artero
                // mode sums channels 1 and 2, otherwise channels 1 and 3.
                pump = (sch[0].GetPercent(1) + sch[0].GetPercent(2)) * .7f;
            }

            tempAlpha = newAlpha;
        }
        else
        {
            if (sch.Length > 0)
            {
                pump = (sch[0].GetPercent(1) + sch[0].GetPercent(3)) * .7f;
            }
        }

        // artery assumes at least 4 entries once non-empty; indices 4 and 5 are driven only when
        // it holds six.
        if (artery != null)
        {
            // Reset here every frame, so values set on these public fields elsewhere last only
            // until the next Update.
            damp = 20;
            puls = 50;

            // artery anim
            float plaque = Mathf.Clamp(Provider.cholesterin - 25f, 0f, 100f) / 75f;

            if (artery.Length > 0)
            {
                if (isArtero)
                    artery[0].SetPercent(1, plaque * 100f);
                artery[0].SetAnimNew(0, period, puls);

                artery[1].SetAnimNew(0, period, puls);

                if (isArtero)
                    artery[2].SetPercent(2, plaque * 100f);
                artery[2].SetAnimNew(0, period, puls);

                if (isArtero)
                    artery[3].SetPercent(1, plaque * 100f);
                artery[3].SetAnimNew(0, period, puls);

                if (artery.Length > 5)
                {
                    if (isArtero)
                        artery[4].SetPercent(1, plaque * 100f);
                    artery[4].SetAnimNew(0, period, puls);
                    artery[4].SetAnimNew(2, period, damp);
                    
                    if (isArtero)
                        artery[5].SetPercent(2, plaque * 100f);
                    artery[5].SetAnimNew(0, period, puls);
                }
            }
        }

        // Needs twelve entries. hempel is 1.5 at verkrampfung 0 and 2 at 100; the weight is 100 -
        // verkrampfung held between 20 and 60, so 10 gives 60, 50 gives 50 and 90 gives 20.
        if (muskelzelle != null && muskelzelle.Length > 0)
        {
            hempel = 1.5f + (Provider.verkrampfung / 200f);
            muskelzelle[0].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20, 60));
            muskelzelle[1].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20, 60));
            muskelzelle[1].SetPercent(1, Mathf.Clamp(Provider.verkrampfung, 0f, 100f));
            muskelzelle[2].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20f, 60f));
            muskelzelle[3].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20f, 60f));
            muskelzelle[3].SetPercent(1, Mathf.Clamp(Provider.verkrampfung, 0f, 100f));
            muskelzelle[4].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20f, 60f));
            muskelzelle[4].SetPercent(1, Mathf.Clamp(Provider.verkrampfung, 0f, 100f));
            muskelzelle[5].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20, 60f));
            muskelzelle[6].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20, 60));
            muskelzelle[7].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20, 60));
            muskelzelle[7].SetPercent(1, Mathf.Clamp(Provider.verkrampfung, 0f, 100f));
            muskelzelle[8].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20f, 60f));
            muskelzelle[9].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20, 60));
            muskelzelle[10].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20, 60));
            muskelzelle[11].SetAnimNew(0, hempel, Mathf.Clamp(100f - Provider.verkrampfung, 20, 60));
        }

        if (gewebe.Length > 0)
        {
            hempel = period * 1.6667f;
            // Weight stays 100 up to water damage 20 and falls to about 46.7 at 100; 50 gives 80.
            gewebe[0].SetAnimNew(0, hempel, 100f - Mathf.Clamp(Provider.wasserschaden - 20f, 0f, 80f) / 1.5f);
            gewebe[1].SetAnimNew(0, hempel, 100f - Mathf.Clamp(Provider.wasserschaden - 20f, 0f, 80f) / 1.5f);
        }

        if (aorta != null)
        {
            hempel = TransitionCS.Calc(6, 2, period, 2);
            // Channel 0 starts at verkrampfung 50 and is full at 100; 75 gives 50.
            aorta.SetPercent(0, Mathf.Clamp((Provider.verkrampfung - 50) * 2f, 0, 100));
            aorta.SetPercent(1, (1f - hempel) * 50f + Provider.verkrampfung / 2f);
        }

        if (ring != null)
        {
            // The same value drives all three rings and the first 33 entries of ringe and ringe2,
            // which must each hold at least 33; hempel 0.5 with verkrampfung 20 gives 86.
            hempel = TransitionCS.Calc(6, 2, period, 2);
            ring.SetPercent(0, hempel * 8f + 92f - Provider.verkrampfung / 2f);
            ring2.SetPercent(0, hempel * 8f + 92f - Provider.verkrampfung / 2f);
            ring3.SetPercent(0, hempel * 8f + 92f - Provider.verkrampfung / 2f);

            for (i = 0; i < 33; i++)
            {
                ringe[i].SetPercent(1, hempel * 8f + 92f - Provider.verkrampfung / 2);
                ringe2[i].SetPercent(1, hempel * 8f + 92f - Provider.verkrampfung / 2);

            }
        }

        // Needs three entries; this uses the SetAnim overload taking a channel and a time.
        if (zelle.Length > 0)
        {
            zelle[0].SetAnim(0, period);
            zelle[1].SetAnim(0, period);
            zelle[1].SetAnim(1, period);
            zelle[2].SetAnim(0, period);
            zelle[2].SetAnim(1, period);
        }

        // Wasserschaden

        tempPeriod = Provider.wasserschaden;

        // The fifth and sixth cuts get water damage with a floor of 20 on channel 2; the raw value
        // goes to the other channels.
        if (tempPeriod < 20f)
            tempPeriod = 20f;
        if (heartcut_waterdamage1 != null)
            heartcut_waterdamage1.SetPercent(1, Provider.wasserschaden);

        if (heartcut_waterdamage2 != null)
            heartcut_waterdamage2.SetPercent(3, Provider.wasserschaden);

        if (heartcut_waterdamage3 != null)
            heartcut_waterdamage3.SetPercent(1, Provider.wasserschaden);

        if (heartcut_waterdamage4 != null)
            heartcut_waterdamage4.SetPercent(1, Provider.wasserschaden);

        if (heartcut_waterdamage5 != null)
            heartcut_waterdamage5.SetPercent(1, Provider.wasserschaden);

        if (heartcut_waterdamage6 != null)
            heartcut_waterdamage6.SetPercent(1, Provider.wasserschaden);

        if (heartcut_waterdamage5 != null)
            heartcut_waterdamage5.SetPercent(2, tempPeriod);

        if (heartcut_waterdamage6 != null)
            heartcut_waterdamage6.SetPercent(2, tempPeriod);


        // Stored last so the next frame's hold and spark checks compare against this frame's
        // period.
        tempPeriod = period;

        tempMicronutrients = Provider.micronutrients;
    }

    /// <summary>
    /// Scratch value reused by several blocks within one Update; no block reads another's value.
    /// </summary>
    float hempel;
    public float damp, puls;
}
