/*
 * Simulates one patient's heart, frame by frame, for several illness cases. Each Update reads the
 * shared widgets in HeartWidgetManager and MicroNutrientSlider. It advances the model for the
 * current heartCase and treatmentCase, then writes results back to the sliders, value boxes,
 * Provider and the morph and texture objects. State lives in public fields between frames, and
 * most changes are found by comparing a value with its "Last" copy. A new heartCase is handled
 * once, by init and per-case defaults, before that case's block runs. Blood pressure relaxes
 * toward systolicDef and diastolicDef, and pulse rises gathered by FixedUpdate push it up. A
 * HeartAttack counts down to Exitus unless the illness slider is lowered far enough.
 */
using UnityEngine;

public class ControlHeartNormal : GUITextObject
{
    /// <summary>
    /// Nothing in this class moves heartCase away from Exitus once it is set; HeartAttack is
    /// entered from the checks near the top of Update.
    /// </summary>
    public enum HeartCase
    {
        Normal,
        Arteriosclerosis,
        BloodHighPressure,
        CardiacInsufficiency,
        HeartRhythmDisorder,
        HeartAttack,
        Exitus
    }
    public HeartCase heartCase = HeartCase.Normal;
    /// <summary>
    /// Update compares this with heartCase to run per-case setup once. The change handler does not
    /// store HeartAttack here, but the recovery code does.
    /// </summary>
    public HeartCase heartCaseLast = HeartCase.Normal;
    /// <summary>
    /// Update sets treatmentCase itself every frame: None, or Cellular_1 while the micronutrient
    /// slider is shown.
    /// </summary>
    public enum TreatmentCase
    {
        Cellular_1,
        Cellular_2,
        Convetional_1,
        Convetional_2,
        Convetional_3,
        None
    }
    public TreatmentCase treatmentCase = TreatmentCase.None;
    public TreatmentCase treatmentCaseLast = TreatmentCase.None;
    /// <summary>
    /// Pump strength in percent, clamped to 0..100 each frame. Crossing 70 fades the aorta
    /// oscilloscope colour.
    /// </summary>
    public float HeartEjection = 100f;
    /// <summary>
    /// Clamped to 8..100 at the start of each Update, though case blocks may set it lower before
    /// the next clamp.
    /// </summary>
    public float micronutrient = 10f;
    /// <summary>
    /// raiseMicronutrient grows micronutrient only while the slider is above this value.
    /// </summary>
    private float microUpper = 10f;
    public GameObject morphObject;
    private GUISkin skin;
    // some Sliders!
    public ValueSlider DiureticSlider;
    public ValueSlider BetaBlockerSlider;
    public ValueSlider CholesterolSinker;
    public Oscilloscope oscilloscope;

    public float cholesterolDef = 140f;
    public float cholesterol = 140f;
    public int cholesterolSinkerDef = 0;

    /// <summary>
    /// Kept in 0..100. Above 80 it triggers a heart attack unless isArtero is set.
    /// </summary>
    public float arteriosclerosis;
    public float arteriosclerosisLast;
 
    /// <summary>
    /// Derived from the nutrient slider in the high blood pressure case, and drives systolicDef,
    /// diastolicDef and the morph.
    /// </summary>
    public float cramp = 0;
    public float crampLast = 0;
    public float waterValue;
    public float systolic;
    public float systolicDef = 120f;
    public float diastolic;
    public float diastolicDef = 80f;
    /// <summary>
    /// Pulse rise gathered by FixedUpdate, clamped to ±30. raisingSystolicBloodpressure lets it
    /// decay at 2 per second while it lifts pressure.
    /// </summary>
    public float BPMDelta = 0f;
    /// <summary>
    /// Half-width of the band in which a relaxing pressure snaps exactly onto its default.
    /// </summary>
    private float BPNormaliseSpeed = 0.1f;
    public float BPMLast = 0f;
    /// <summary>
    /// A pulse rise is divided by this before it is added to BPMDelta. Going from 65 to 110 bpm
    /// adds 45 / 4.5 = 10.
    /// </summary>
    private float BPMDeltaFaktor = 4.5f;
    private float BPMDeltaNormaliseSpeed = 2f;
    public float systolicDeltaRoot;
    public float diastolicDeltaRoot;
    private float systolicLast = 0f;
    private float diastolicLast = 0f;
    public float cholesterolTempValue;
    public float waterValueLast = 0f;
    public float waterValueDelta = 0f;
    public float pressureReleaseS;
    public float pressureReleaseD;
    public float micronutrientDeltaRoot;
    public float cholesterolSinkerDeltaRoot;

    public float cholesterolNearHighEnd = 0f;

    public float betaBlockerSliderLast = 0f;
    public float betaBlockerSliderDelta = 0f;
    public float arteriosclerosisDelta = 0f;
    public float arteriosclerosisNearHighEnd;
    public float arteriosclerosisNearLowEnd;
    public float micronutrientNearHighEnd;
    public float micronutrientNearLowEnd;
    public float campDelta = 0f;
    public float campNearHighEnd;
    public float campNearLowEnd;
    /// <summary>
    /// Seconds left in a heart attack. Above 3.5 the pulse is randomised; below 0 the case becomes
    /// Exitus.
    /// </summary>
    public float exitusCountdown = 10f;
    /// <summary>
    /// Reset to 0 whenever treatmentCase changes. The insufficiency block holds pressures for its
    /// first 1.5 s; the other two cases wait only while it is below -0.1.
    /// </summary>
    public float waitTimer;
    public bool resetValues = true;
    public float microNutrientLast = 0f;
    private float speedUp = 100f;
    /// <summary>
    /// Set to 10 in Start. It scales every ejection change in the cardiac insufficiency block.
    /// </summary>
    private float speedUpFailure;
    public int healthyCholesterol = 130;
    public int hightCholesterol = 160;
    private float cholSpeed = 6f;
    public static string resetText = "";
    private HeartbeatPlayer hbp; 
    private float DiureticSliderDummy = 0f;
    public GameObject infarktGrey;
    public GameObject infarktGreySide;
    public GameObject infarktGreyBoden;

    /// <summary>
    /// When true, arteriosclerosis above 80 does not start a heart attack, and the arteriosclerosis
    /// morph is halved.
    /// </summary>
    public bool isArtero;

    public PBSpline pBSystem;

    public float dyingSpeed = 0;
    public float deadlyCounter = 0;
    private float illnessSliderLast;
    private float rand = 0f;
    public int temp = 0;
    public float baseRythmDisorder = 0;
    public float tempSliderMax = 0;
    public float tempHeartEjection = 0;

    public float arteroMorph = 0;
    public float betablockMaxPulse = 0;
    public float systolicTemp = 0;
    public float diastolicTemp = 0;
    public float zelloid = 0;
    /// <summary>
    /// Target arteriosclerosis under Cellular_1, computed as 85 minus micronutrient.
    /// </summary>
    private float shouldChol = 0;
    private float deltaChol = 0;
    /// <summary>
    /// Displayed pressure: the relaxed value plus an extra for any pulse above 140. The value boxes
    /// show it one frame late.
    /// </summary>
    private float systolicCheck;
    private float diastolicCheck;


    /// <summary>
    /// Sets xmlID before calling base.Awake, then clears Provider's shared state.
    /// </summary>
    public override void Awake()
    {
        xmlID = "revive_01";
        base.Awake();
        Provider.reset();
    }

    /// <summary>
    /// Prepares the first frame. It runs init, applies case presets, fades oscilloscopes for cases
    /// that start sick, and finds the HeartbeatPlayer that the heart attack and exitus branches
    /// call.
    /// </summary>
    public override void Start()
    {
        DiureticSliderDummy = 0f;
        speedUpFailure = 10f;

        // Makes heartCase differ from heartCaseLast, so the first Update also runs the change
        // handler and applies the Normal defaults of 120/80 with micronutrient 100.
        if (heartCase == HeartCase.Normal) heartCaseLast = HeartCase.Arteriosclerosis; //erzwingt init()
        init();
        // High pressure preset: illness 50, which maps to cramp 50 and the same 160/100 that the
        // cramp formula in Update yields.
        if (heartCase == HeartCase.BloodHighPressure)
        {
            HeartWidgetManager.illnessSlider.sliderValue = 50f;
            systolicDef = systolic = 160f;
            diastolicDef = diastolic = 100f;
            micronutrient = MicroNutrientSlider.instance.sliderValue = 10f;
        }
        if (heartCase == HeartCase.CardiacInsufficiency)
        {
            OscilloscopeAorta.FadeToColor(new Color(1, 0, 0, 1), 5f);
        }
        if (heartCase == HeartCase.HeartRhythmDisorder)
        {
            Oscilloscope.FadeToColor(new Color(1, 0, 0, 1), 5f);
        }

        skin = Resources.Load("_Skins/Misc", typeof (GUISkin)) as GUISkin;

        // Seeded so the first Update does not see a false crossing of the 70 % threshold.
        tempHeartEjection = HeartEjection;
        // A GameObject named "Controller" with a HeartbeatPlayer must exist. hbp is dereferenced
        // without a check in the heart attack and exitus branches.
        hbp = GameObject.Find("Controller").GetComponent<HeartbeatPlayer>();
        base.Awake();
    }

    private Vector2 pivotPoint;

    /// <summary>
    /// Runs the whole model in a fixed order. It derives the treatment, publishes to Provider,
    /// refreshes the displays, relaxes pressures, detects transitions into HeartAttack, handles
    /// case changes, computes display pressure, and runs the block for the current case.
    /// treatmentCaseLast is stored only at the very end, so every earlier comparison sees the
    /// previous frame's treatment.
    /// </summary>
    public void Update()
    {
        treatmentCase = TreatmentCase.None;
        if (HeartWidgetManager.microNutrientSlider != null && HeartWidgetManager.microNutrientSlider.show)
        {
            treatmentCase = TreatmentCase.Cellular_1;
        }

        // Provider receives these before the case logic runs, so changes made later in this frame
        // reach it on the next frame.
        Provider.pulse = HeartWidgetManager.bPMSlider.sliderValue;
        Provider.micronutrients = micronutrient;
        Provider.setEjection(HeartEjection);

        // Fades only on a crossing. 72 to 68 turns the oscilloscope red, and staying below 70 does
        // nothing more.
        if (HeartEjection < 70f)
        {
            if (tempHeartEjection >= 70f)
            {
                OscilloscopeAorta.FadeToColor(new Color(1, 0, 0, 1), 5f);
            }
        }
        else
        {
            if (tempHeartEjection < 70f)
            {
               OscilloscopeAorta.FadeToColor(new Color(1, 1, 1, 1), 5f);
            }
        }

        tempHeartEjection = HeartEjection;

        HeartWidgetManager.valueBoxHeartBeats.val = Mathf.RoundToInt(HeartWidgetManager.bPMSlider.sliderValue);
        // Pumping is beats × 0.08 × ejection / 100, rounded to two decimals through string
        // formatting. 65 bpm at 100 % gives 5.2, and at 50 % gives 2.6.
        HeartWidgetManager.valueBoxHeartPumping.val = float.Parse((HeartWidgetManager.valueBoxHeartBeats.val * 0.08f * (HeartEjection / 100f)).ToString("f2"));
        // Thresholds scale with the pulse. At 65 bpm the low mark is 3.25 and the blink mark is
        // 2.275; the heart attack branch later overrides the blink mark with -1.
        HeartWidgetManager.valueBoxHeartPumping.lowTreshold = HeartWidgetManager.valueBoxHeartBeats.val * 0.05f;
        if (heartCase != HeartCase.Exitus) HeartWidgetManager.valueBoxHeartPumping.lowBlinkTreshold = HeartWidgetManager.valueBoxHeartBeats.val * 0.035f;
        HeartWidgetManager.valueBoxHeartPumping.highBlinkTreshold = 30f;


        // systolicCheck is assigned further down, so the box shows last frame's pressure.
        HeartWidgetManager.valueBoxBloodPressure.val = Mathf.RoundToInt(systolicCheck);
        HeartWidgetManager.valueBoxBloodPressure.secondVal = Mathf.RoundToInt(diastolicCheck);
        normalizeBloodpressure();
        raisingSystolicBloodpressure();

        micronutrient = Mathf.Clamp(micronutrient, 8, 100);
        arteriosclerosis = Mathf.Clamp(arteriosclerosis, 0, 100);
        

        // Only a fall in arteriosclerosis raises cholesterol. The rise is delta × sin(clamp(2π/150
        // × (a − 25), 0, π)) × 500 × dt. The sine is zero at 25 or below and at 100, and peaks at
        // a = 62.5. A drop of 2 at 62.5 with dt 0.02 adds 20.
        if (arteriosclerosis != arteriosclerosisLast)
        {
            arteriosclerosisDelta = arteriosclerosisLast - arteriosclerosis;
            if (arteriosclerosisDelta > 0)
            {
                cholesterol +=  arteriosclerosisDelta * Mathf.Sin(Mathf.Clamp((2f/150f *Mathf.PI) * (arteriosclerosis - 25), 0f, Mathf.PI)) * 500 * Time.deltaTime;

                arteriosclerosisDelta -= Mathf.Sqrt(arteriosclerosisDelta) * Time.deltaTime;
                if (arteriosclerosisDelta < 0.05f) arteriosclerosisDelta = 0f;
               
            }
            else arteriosclerosisDelta = 0f;
            arteriosclerosisLast = arteriosclerosis;
        }
        HeartEjection = Mathf.Clamp(HeartEjection, 0f, 100f);

        // A treatment switch restarts the waiting phase that each case block checks.
        if (treatmentCase != treatmentCaseLast)
        {
            waitTimer = 0f;
        }

        if (arteriosclerosis > 80 && heartCase != HeartCase.Exitus && !isArtero && !GlobalControl.isPaused)
        {
            heartCase = HeartCase.HeartAttack;
        }
        // A failing pump below 10 % turns cardiac insufficiency into a heart attack.
        if (heartCase == HeartCase.CardiacInsufficiency && HeartEjection < 10 && heartCase != HeartCase.Exitus && !GlobalControl.isPaused)
        { 
            heartCase = HeartCase.HeartAttack;
        }

        if (heartCase == HeartCase.HeartRhythmDisorder)
        {
            // illnessSliderLast holds last frame's illness slider value here, so the 20 s countdown
            // is re-armed only while the slider rises from below 5 to 5 or more. dyingSpeed is
            // slider − 4, so a value of 5 drains the counter in 20 s and 8 drains it in 5 s.
            if (HeartWidgetManager.illnessSlider.sliderValue >= 5f && heartCase != HeartCase.Exitus && illnessSliderLast < 5f)
            {
                dyingSpeed = HeartWidgetManager.illnessSlider.sliderValue - 4;
                deadlyCounter = 20f;
                exitusCountdown = 10f;
            }
            if (HeartWidgetManager.illnessSlider.sliderValue < 5f)
            {
                dyingSpeed = 0;
            }

            // The counter drains only while positive and not paused. When the slider falls below
            // 5, dyingSpeed becomes 0, which freezes the counter without resetting it.
            if (deadlyCounter > 0 && !GlobalControl.isPaused)
            {
                deadlyCounter = deadlyCounter - Time.deltaTime*dyingSpeed;
                if (deadlyCounter < 0)
                {
                    heartCase = HeartCase.HeartAttack;
                }
            }
            illnessSliderLast = HeartWidgetManager.illnessSlider.sliderValue;
        }


        ////// init for different illnesses
        if (heartCase != heartCaseLast)
        {
            // init is skipped for Exitus and HeartAttack, so the widgets keep the disabled or
            // pinned state that those branches set.
            if (heartCase != HeartCase.Exitus && heartCase != HeartCase.HeartAttack)
            {
                init();
            }
            if (heartCase == HeartCase.Normal)
            {
                systolicDef = systolic = 120f;
                diastolicDef = diastolic = 80f;
                micronutrient = 100f;
            }
            if (heartCase == HeartCase.Arteriosclerosis)
            {
                systolicDef = systolic = 130f;
                diastolicDef = diastolic = 80f;
                HeartWidgetManager.illnessSlider.sliderValueMax = 90f;
                // Coming back from a heart attack keeps the nutrient slider value the patient had.
                if (heartCaseLast != HeartCase.HeartAttack)
                    micronutrient = MicroNutrientSlider.instance.sliderValue = 10f;
            }
            if (heartCase == HeartCase.BloodHighPressure)
            {
                 HeartWidgetManager.illnessSlider.sliderValueMin = 0;
                 HeartWidgetManager.illnessSlider.sliderValueMax = 100;
            }
            if (heartCase == HeartCase.CardiacInsufficiency)
            {
                // The Last copies get the same values, so the first 1.5 s after a treatment change
                // hold pressure at 90/60.
                waterValue = 73f;
                HeartEjection = 50f;
                waterValueLast = waterValue;
                systolicLast = systolicDef = systolic = 90f;
                diastolicLast = diastolicDef = diastolic = 60f;
                MicroNutrientSlider.instance.sliderValue = 10f;
                HeartWidgetManager.bPMSlider.limitMax = 140f;
                micronutrient = 10f;
            }
            // The nutrient slider mirrors the illness on a 0..5 scale: illness 0 gives 100, 2
            // gives 60, 5 gives 0.
            if (heartCase == HeartCase.HeartRhythmDisorder)
            {
                HeartEjection = 100f;
                systolic = 120f;
                systolicDef = 100f;
                if (treatmentCase == TreatmentCase.None)
                    MicroNutrientSlider.instance.sliderValue = (5f - HeartWidgetManager.illnessSlider.sliderValue) / 5f * 100f;
                else
                {
                    baseRythmDisorder = HeartWidgetManager.illnessSlider.sliderValue;
                    MicroNutrientSlider.instance.sliderValue = (5f - HeartWidgetManager.illnessSlider.sliderValue) / 5f * 100f;
                }
            }

            // Every control except the pulse slider is disabled; the exitus block below pins the
            // pulse to zero each frame.
            if (heartCase == HeartCase.Exitus && HeartWidgetManager.illnessSlider != null)
            {
                HeartWidgetManager.illnessSlider.disabled = true;
                HeartWidgetManager.microNutrientSlider.disabled = true;
                HeartWidgetManager.microNutrientSwitcher.disabled = true;
                HeartWidgetManager.conventionalMedicineSwitcher.disabled = true;
                HeartWidgetManager.conventionalMessage.show = false;
                HeartWidgetManager.lowSupplyMessage.disabled = true;
            }
          
            // heartCaseLast is not set to HeartAttack here. It keeps the illness that caused the
            // attack, which the attack logic reads to pick its pump values, and the attack branch
            // sets it itself when the patient recovers.
            if (heartCase != HeartCase.HeartAttack)
            {
                heartCaseLast = heartCase;
            }
        }

        //// calc bloodpressure
        if (HeartWidgetManager.bPMSlider.sliderValue > 140)
        {
            systolicCheck = systolic + (HeartWidgetManager.bPMSlider.sliderValue - 140f) / 2f;
            diastolicCheck = diastolic + (HeartWidgetManager.bPMSlider.sliderValue - 140f) / 4f;
        } else
        {
            systolicCheck = systolic;
            diastolicCheck = diastolic;
        }


        //// logik for healing arteriosclerosis
        if (heartCase == HeartCase.Arteriosclerosis)
        {
            if (waitTimer < -0.1f)
                waitTimer += Time.deltaTime;
            else
            {

                // zelloid is the healing step per frame, negative when micronutrient is below 10.
                // It uses last frame's arteriosclerosisNearHighEnd. At micronutrient 55,
                // near-high-end 0.125 and dt 0.02: 0.5 × 0.125 × 0.6 × 100 × 0.02 = 0.075.
                if (micronutrient <= 10)
                    zelloid = ((micronutrient - 10) / 10) * arteriosclerosisNearHighEnd * 1.2f * speedUp * Time.deltaTime;
                else
                    zelloid = ((micronutrient - 10) / 90) * arteriosclerosisNearHighEnd * 0.6f * speedUp * Time.deltaTime;


                // Untreated, the illness slider drives arteriosclerosis, and the nutrient slider
                // is mapped from it. At 50 or above: 10 − (i − 50) / 5, so 90 gives 2. Below 50:
                // 10 + (50 − i) × 90 / 50, so 25 gives 55 and 0 gives 100.
                if (treatmentCase == TreatmentCase.None)
                {
                    arteriosclerosis = HeartWidgetManager.illnessSlider.sliderValue;
                    cholesterolTempValue = HeartWidgetManager.illnessSlider.sliderValue;
                    if(HeartWidgetManager.illnessSlider.sliderValue >= 50)
                        MicroNutrientSlider.instance.sliderValue = 10f - ((HeartWidgetManager.illnessSlider.sliderValue - 50f) / 5f);
                    else
                        MicroNutrientSlider.instance.sliderValue = 10f + ((50f - HeartWidgetManager.illnessSlider.sliderValue) * 90f)/50f;
                    micronutrient = MicroNutrientSlider.instance.sliderValue;
                }


                if (treatmentCase == TreatmentCase.Convetional_1)
                {
                    // Both weights fall from 0.5 to 0 toward their end of the scale. At
                    // arteriosclerosis 50 each is 0.125.
                    arteriosclerosisNearHighEnd = Mathf.Pow(Mathf.Clamp(((100f - arteriosclerosis) / 100f), 0f, 100f), 2f) / 2f;
                    arteriosclerosisNearLowEnd = Mathf.Pow(Mathf.Clamp((arteriosclerosis / 100f), 0f, 100f), 2f) / 2f;

                    if(!GlobalControl.isPaused)
                    {
                        arteriosclerosis -= zelloid;

                        // The cap of 78 keeps this treatment below the 80 that starts a heart
                        // attack.
                        if (arteriosclerosis > 78)
                        {
                            arteriosclerosis = 78;
                        }
                    }
                    HeartWidgetManager.illnessSlider.sliderValue = arteriosclerosis;



                }
                // Arteriosclerosis moves toward 85 − micronutrient at cholSpeed (6 per second) and
                // stops within 1 of it. Nutrient 55 targets 30, so from 50 it falls 0.12 per frame
                // at dt 0.02.
                if (treatmentCase == TreatmentCase.Cellular_1)
                {
                    arteriosclerosisNearHighEnd = Mathf.Pow(Mathf.Clamp(((100f - arteriosclerosis) / 100f), 0f, 100f), 2f) / 2f;

                    micronutrient = Mathf.Clamp(MicroNutrientSlider.instance.sliderValue, 1f, 100f);

                    shouldChol = 85f - micronutrient;

                    if(Mathf.Abs(shouldChol - arteriosclerosis) > 1)
                    {
                        if(shouldChol > arteriosclerosis)
                        {
                            deltaChol = cholSpeed * Time.deltaTime;
                        }
                        else
                        {
                            deltaChol = -1 * cholSpeed * Time.deltaTime;
                        }
                    }
                    else
                    {
                        deltaChol = 0;
                    }
                    arteriosclerosis = arteriosclerosis + deltaChol;

                    // Systolic default goes from 130 at nutrient 10 to 120 at 100. Lerp clamps t,
                    // so values below 10 stay at 130.
                    systolicDef = Mathf.Lerp(130f, 120f, (micronutrient - 10f) / 90f);
                    HeartWidgetManager.illnessSlider.sliderValue = arteriosclerosis;
                }
            }

            Provider.cholesterin = arteriosclerosis;

            //morph
            if (morphObject)
            {
                // Maps 30..90 onto 0..100: 60 gives 50. Halving for isArtero happens before the
                // clamp.
                arteroMorph = ((arteriosclerosis - 30) * 10) / 6;

                if (isArtero)
                    arteroMorph *= 0.5f;

                if (arteroMorph < 0)
                    arteroMorph = 0;

                if (arteroMorph > 100)
                    arteroMorph = 100;

                morphObject.GetComponent<AnimationBridge>().SendMessage("SetArterosclerosisPercent", arteroMorph);
            }

            // A treatment switch also resets the cholesterol display on the morph object.
            if (morphObject && treatmentCase != treatmentCaseLast)
            {
                morphObject.GetComponent<AnimationBridge>().SendMessage("ResetCholesterin");
            }
        }



        // logik for healing bloodpressure
        if (heartCase == HeartCase.BloodHighPressure)
        {
            // While waiting under a treatment, pressures are pinned to the last values stored
            // before the switch.
            if (waitTimer < -0.1f)
            {
                waitTimer += Time.deltaTime;

                if(treatmentCase != TreatmentCase.None)
                {
                    systolic = systolicDef = systolicLast;
                    diastolic = diastolicDef = diastolicLast;
                }
            }

            else
            {
                // Under treatment the illness slider becomes a readout of cramp instead of an
                // input.
                if (treatmentCase != TreatmentCase.None)
                HeartWidgetManager.illnessSlider.sliderValue = cramp;

                if (treatmentCase == TreatmentCase.Cellular_1)
                {
                    // The pulse maximum follows the nutrient slider, from 110 to 180 clamped to
                    // 120..180; slider 50 gives 145. It is only ever raised here.
                    tempSliderMax = Mathf.Clamp(Mathf.Lerp(110f, 180f, MicroNutrientSlider.instance.sliderValue / 100f),120,180);
                    if ( tempSliderMax > HeartWidgetManager.bPMSlider.sliderValueMax)
                    {
                        HeartWidgetManager.bPMSlider.sliderValueMax = tempSliderMax;
                        HeartWidgetManager.bPMSlider.limitMax = HeartWidgetManager.bPMSlider.sliderValueMax;
                        HeartWidgetManager.bPMSlider.limitMin = HeartWidgetManager.bPMSlider.sliderValueMin;
                    }

                    systolicLast = systolicDef;
                    diastolicLast = diastolicDef;

                }

                // Diuretic: ejection sinks toward 90 %, and the pressures fall 0.2 and 0.1 per
                // slider unit from the stored Last values. Every other treatment records
                // microNutrientLast instead.
                if (treatmentCase == TreatmentCase.Convetional_1)
                {
                    HeartEjection = Mathf.Lerp(100, 90, DiureticSliderDummy/100f);
                    diastolicDef = diastolicLast - 0.1f * DiureticSliderDummy;
                    systolicDef = systolicLast - 0.2f * DiureticSliderDummy;

                }
                else
                {
                    microNutrientLast = MicroNutrientSlider.instance.sliderValue;
                }
                // Beta blocker: the pulse maximum goes from 180 down to 120. A change of the
                // blocker moves the pulse 0.13 per unit the other way, so raising it by 10 lowers
                // the pulse by 1.3, clamped to 40..180.
                if (treatmentCase == TreatmentCase.Convetional_2)
                {
                    betaBlockerSliderDelta = betaBlockerSliderLast - BetaBlockerSlider.sliderValue;

                    HeartWidgetManager.bPMSlider.sliderValueMax = Mathf.Lerp(180f, 120f, BetaBlockerSlider.sliderValue / 100f);
                    HeartWidgetManager.bPMSlider.limitMax = HeartWidgetManager.bPMSlider.sliderValueMax;
                    HeartWidgetManager.bPMSlider.limitMin = HeartWidgetManager.bPMSlider.sliderValueMin;

                    HeartEjection = Mathf.Lerp(100, 90, BetaBlockerSlider.sliderValue * 0.01f);
                    if (betaBlockerSliderLast != BetaBlockerSlider.sliderValue)
                    {
                        HeartWidgetManager.bPMSlider.sliderValue += 13 * 0.01f * (betaBlockerSliderDelta);
                        HeartWidgetManager.bPMSlider.sliderValue = Mathf.Clamp(HeartWidgetManager.bPMSlider.sliderValue, 40, 180);
                        betaBlockerSliderLast = BetaBlockerSlider.sliderValue;
                    }
                    diastolicDef = diastolicLast - 0.1f * BetaBlockerSlider.sliderValue;
                    systolicDef = systolicLast - 0.2f * BetaBlockerSlider.sliderValue;

                }
                // Defaults follow cramp: 0 gives 120/80, 50 gives 160/100, 100 gives 200/120.
                if(treatmentCase == TreatmentCase.None || treatmentCase == TreatmentCase.Cellular_1)
                {
                    systolicDef = Mathf.Lerp(120, 200, cramp/100);
                    diastolicDef = Mathf.Lerp(80, 120, cramp / 100);
                }
                // The inverse of the cramp formula below, with h = 100 − illness. For h below 50
                // the slider is h × 0.2, otherwise 10 + (h − 50) × 1.8. Untreated, cramp therefore
                // ends up equal to the illness slider: illness 75 gives slider 5 and cramp 75.
                if (treatmentCase == TreatmentCase.None)
                {
                    if ((100 - HeartWidgetManager.illnessSlider.sliderValue) < 50)
                        MicroNutrientSlider.instance.sliderValue = ((100 - HeartWidgetManager.illnessSlider.sliderValue) * 0.2f) ;
                    else
                        MicroNutrientSlider.instance.sliderValue = ((10 + (((100 - HeartWidgetManager.illnessSlider.sliderValue) - 50))*1.8f));

                    systolicLast = systolicDef;
                    diastolicLast = diastolicDef;


                }

            }
            // Below nutrient 10 each unit removes 5 cramp; above 10 every 1.8 units remove 1. 10
            // gives 50, and 100 gives 0.
            if (MicroNutrientSlider.instance.sliderValue < 10)
            {
                cramp = 100 - 5 * MicroNutrientSlider.instance.sliderValue;
            }
            else
                cramp = 100-(50 + (MicroNutrientSlider.instance.sliderValue - 10) / 1.8f);

            // The second weight is nutrient / 10, and the particle count is floor(200 × (weight +
            // 1)). Nutrient 10 gives 400 particles.
            if (pBSystem != null)
            {
                pBSystem.weightGroups[0].weight = 1f;
                pBSystem.weightGroups[1].weight = MicroNutrientSlider.instance.sliderValue * 0.1f;
                pBSystem.particleCount = Mathf.FloorToInt(200 / ((1f / (pBSystem.weightGroups[1].weight +1))));
            }
            Provider.verkrampfung = cramp;
            micronutrient = Mathf.Clamp(MicroNutrientSlider.instance.sliderValue, 8f, 100f);

            if (morphObject)
            {
                morphObject.GetComponent<AnimationBridge>().SendMessage("SetCrampPercent", cramp);
            }
        }

        

        // logik for healing cardiac insuffizienz
        if (heartCase == HeartCase.CardiacInsufficiency)
        {
            // Captured on a treatment switch, so the beta blocker lowers the pulse maximum from
            // the value in effect at that moment.
            if (treatmentCaseLast != treatmentCase)
            {
                betablockMaxPulse = HeartWidgetManager.bPMSlider.sliderValueMax;
                systolicTemp = systolicDef;
                diastolicTemp = diastolicDef;
            }
            // For 1.5 s after a switch, a treated patient's pressures are held at the stored Last
            // values.
            if (waitTimer < 1.5f)
            {
                waitTimer += Time.deltaTime;

                if (treatmentCase != TreatmentCase.None)
                {
                    systolic = systolicDef = systolicLast;
                    diastolic = diastolicDef = diastolicLast;
                }
            }
            else
            {
                if (treatmentCase == TreatmentCase.None)
                {
                    systolicLast = systolicDef;
                    diastolicLast = diastolicDef;
                    microNutrientLast = MicroNutrientSlider.instance.sliderValue;
                }

                micronutrientNearHighEnd = Mathf.Pow(Mathf.Clamp(((100f - micronutrient) / 100f), 0, 100), 2f);
                micronutrientNearLowEnd = Mathf.Pow(Mathf.Clamp((micronutrient / 100f), 0, 100), 2f);

                if(!GlobalControl.isPaused)
                {
                   // The drift factor is (m − 50) × −0.01 plus, above 50, (m − 50) × −0.5,
                   // weighted by ((100 − E) / 100)². At m 10 and E 50 with dt 0.02, ejection falls
                   // 0.01 per frame. At m 60 the factor is −5.1 and ejection rises 0.1275 per
                   // frame.
                   HeartEjection -= Mathf.Pow(((100f - HeartEjection)/100), 2) * (((micronutrient - 50) * -0.01f) + (Mathf.Clamp(micronutrient - 50, 0, 50) * -0.5f)) * 0.5f * speedUpFailure * Time.deltaTime; 
                }
                // Ejection 10 gives 66/44 and 100 gives 120/80. 55 gives 93/62.
                systolicDef = Mathf.Lerp(66f, 120f, ((HeartEjection-10)/90f));
                diastolicDef = Mathf.Lerp(44f, 80f, ((HeartEjection - 10) / 90f));
                
                // Under Cellular_1 with nutrient below 50, a second decline is weighted by (E /
                // 100)², so a strong heart loses more. At 50 or above, ejection above 50 jumps to
                // the nutrient value, capped at 90.
                if (treatmentCase == TreatmentCase.Cellular_1)
                {
                    HeartWidgetManager.bPMSlider.limitMax = Mathf.Clamp(Mathf.Lerp(140f, 180f, MicroNutrientSlider.instance.sliderValue / 100f), 120, 180);
                    micronutrient = MicroNutrientSlider.instance.sliderValue;

                    if (!GlobalControl.isPaused)
                    {
                        if (micronutrient < 50)
                        {
                            HeartEjection -= Mathf.Pow((HeartEjection/100), 2) * (((micronutrient - 50) * -0.01f) + (Mathf.Clamp(micronutrient - 50, 0, 50) * -0.5f)) * 0.5f * speedUpFailure * Time.deltaTime;
                        }
                        else
                        {
                            if (HeartEjection <= 50)
                                HeartEjection -= Mathf.Pow(((100f - HeartEjection) / 100), 2) * (((micronutrient - 50) * -0.01f) + (Mathf.Clamp(micronutrient - 50, 0, 50) * -0.5f)) * 0.5f * speedUpFailure * Time.deltaTime;
                            else
                                HeartEjection = micronutrient;

                            if (HeartEjection > 90)
                            {
                                HeartEjection = 90f;
                            }
                        }
                    }
                    systolicLast = systolicDef;
                    diastolicLast = diastolicDef;
                }
                if (treatmentCase == TreatmentCase.Convetional_1)
                {
                    // Diuretic: the same decline at half the distance scale, multiplied by 1 +
                    // 0.02 × diuretic. waterValueDelta then pushes ejection by 100× per second and
                    // decays 2 per second toward 0.
                    HeartEjection -= Mathf.Pow(((100f - HeartEjection) / 200), 2) * (((micronutrient - 50) * -0.01f) + (Mathf.Clamp(micronutrient - 50, 0, 50) * -0.5f)) * ((DiureticSliderDummy*0.02f)+1) * 0.55f * speedUpFailure * Time.deltaTime;


                    waterValue = Mathf.Clamp(waterValue, 0f,75f);
                    HeartEjection += waterValueDelta * 100 * Time.deltaTime;
                    if (waterValueDelta > 0)
                    {
                        waterValueDelta -= 2f * Time.deltaTime;
                    }
                    if (waterValueDelta < 0)
                    {
                        waterValueDelta += 2f * Time.deltaTime;
                    }

                    // A band from −0.5 to 0.1 snaps the water push to zero, so it cannot oscillate
                    // around zero.
                    if (waterValueDelta > -0.5f && waterValueDelta < 0.1f)
                    {
                        waterValueDelta = 0f;
                    }

                    // The conventional treatments never let ejection drop below 15 %, which stays
                    // above the attack trigger of 10.
                    if (HeartEjection < 15f)
                    {
                        HeartEjection = 15f;
                    }

                    diastolicDef = diastolicLast - 0.1f * DiureticSliderDummy;
                    systolicDef = systolicLast - 0.2f * DiureticSliderDummy;
                }
                if (treatmentCase == TreatmentCase.Convetional_2)
                {
                    HeartEjection -= Mathf.Pow(((100f - HeartEjection) / 200), 2) * (((micronutrient - 50) * -0.01f) + (Mathf.Clamp(micronutrient - 50, 0, 50) * -0.5f)) * (BetaBlockerSlider.sliderValue*0.02f+1) * 0.55f * speedUpFailure * Time.deltaTime;
                    // The pulse maximum sinks by up to 20 below the value captured at the switch.
                    // Moving the blocker shifts the pulse by pulse / 6 × change / 100: at 120 bpm,
                    // raising it by 30 lowers the pulse by 6.
                    HeartWidgetManager.bPMSlider.sliderValueMax = Mathf.Lerp(betablockMaxPulse, betablockMaxPulse - 20, BetaBlockerSlider.sliderValue / 100f);
                    HeartWidgetManager.bPMSlider.limitMax = HeartWidgetManager.bPMSlider.sliderValueMax;
                    HeartWidgetManager.bPMSlider.limitMin = HeartWidgetManager.bPMSlider.sliderValueMin;
                    betaBlockerSliderDelta = betaBlockerSliderLast - BetaBlockerSlider.sliderValue;
                    if (betaBlockerSliderLast != BetaBlockerSlider.sliderValue)
                    {
                        HeartWidgetManager.bPMSlider.sliderValue += HeartWidgetManager.bPMSlider.sliderValue/6 * (betaBlockerSliderDelta / 100);
                        betaBlockerSliderLast = BetaBlockerSlider.sliderValue;
                    }
                    if (HeartEjection < 15f)
                    {
                        HeartEjection = 15f;
                    }
                    diastolicDef = diastolicLast - 0.1f * BetaBlockerSlider.sliderValue;
                    systolicDef = systolicLast - 0.2f * BetaBlockerSlider.sliderValue;
                }
                // Conventional treatments allow micronutrient down to 5; otherwise the floor is 8.
                if (treatmentCase == TreatmentCase.Convetional_1 || treatmentCase == TreatmentCase.Convetional_2)
                {
                    micronutrient = Mathf.Clamp(MicroNutrientSlider.instance.sliderValue, 5f, 100);
                }
                else
                {
                    micronutrient = Mathf.Clamp(MicroNutrientSlider.instance.sliderValue, 8f, 100f);
                }
            }
            // Damage is the smaller of 200 − 2 × ejection and 100 − diuretic, clamped to 0..100.
            // Ejection 80 gives 40.
            Provider.wasserschaden = Mathf.Clamp(Mathf.Min(200f- HeartEjection * 2, 100f- DiureticSliderDummy), 0, 100);
        } // END of case cardiacInsuffizienz
         

        // logik for healing cardiac rhythm disorder
        if (heartCase == HeartCase.HeartRhythmDisorder)
        {
            systolicDef = Mathf.Lerp(120f, 80f, HeartWidgetManager.illnessSlider.sliderValue / 8f);
            diastolicDef = Mathf.Lerp(80f, 60f, HeartWidgetManager.illnessSlider.sliderValue / 8f);
            if (treatmentCase == TreatmentCase.None)
            {
                MicroNutrientSlider.instance.sliderValue = ((5f - HeartWidgetManager.illnessSlider.sliderValue) / 5f) * 100f;
                micronutrient = MicroNutrientSlider.instance.sliderValue;
            }
            // Cellular_1 reverses the mapping: the nutrient slider now sets the illness, and 60
            // gives illness 2.
            if (treatmentCase == TreatmentCase.Cellular_1)
            {
                micronutrient = MicroNutrientSlider.instance.sliderValue;
                HeartWidgetManager.illnessSlider.sliderValue = (100 - micronutrient) / 100 * 5;
            }
            if (treatmentCase == TreatmentCase.Convetional_1)
            {
                betaBlockerSliderDelta = betaBlockerSliderLast - BetaBlockerSlider.sliderValue;
                HeartWidgetManager.bPMSlider.sliderValueMax = Mathf.Lerp(180f, 120f, BetaBlockerSlider.sliderValue / 100f);
                HeartWidgetManager.bPMSlider.limitMax = HeartWidgetManager.bPMSlider.sliderValueMax;
                HeartWidgetManager.bPMSlider.limitMin = HeartWidgetManager.bPMSlider.sliderValueMin;
                if (betaBlockerSliderLast != BetaBlockerSlider.sliderValue)
                {
                    HeartWidgetManager.bPMSlider.sliderValue += HeartWidgetManager.bPMSlider.sliderValue / 6 * (betaBlockerSliderDelta / 100);
                    betaBlockerSliderLast = BetaBlockerSlider.sliderValue;
                }
            } else if (treatmentCase == TreatmentCase.Convetional_2) {

                // Lowers the illness stored at case entry by up to 2 as the sink slider goes to
                // 100, clamped to 0..5.
                HeartWidgetManager.illnessSlider.sliderValue = baseRythmDisorder - CholesterolSinker.sliderValue / 100 * 2;
                if (HeartWidgetManager.illnessSlider.sliderValue > 5)
                    HeartWidgetManager.illnessSlider.sliderValue = 5;
                if (HeartWidgetManager.illnessSlider.sliderValue < 0)
                    HeartWidgetManager.illnessSlider.sliderValue = 0;

            }
            // Illness 3 gives 70 %, so any illness above 3 turns the aorta oscilloscope red.
            HeartEjection = 100f - (10 * HeartWidgetManager.illnessSlider.sliderValue);
        }
        // logik for heart attack
        if (heartCase == HeartCase.HeartAttack)
        {
            if (infarktGrey != null)
            {
                infarktGrey.GetComponent<TextureChanger>().SendMessage("becomeGrey", 10);
            }
            if (infarktGreySide != null)
            {
                infarktGreySide.GetComponent<TextureChanger>().SendMessage("becomeGrey", 10);
            }
            if (infarktGreyBoden != null)
            {
                infarktGreyBoden.GetComponent<TextureChanger>().SendMessage("becomeGrey", 10);
            }
            // With no illness slider present, ejection is 4.2 %; otherwise 36 %.
            if (!HeartWidgetManager.illnessSlider)
                HeartEjection = 4.2f;
            else
                HeartEjection = 36f;

            Provider.setHeartAttack();

            hbp.SetHeartAttack();

            exitusCountdown -= Time.deltaTime;

            // −1 stops the pumping box from blinking low during the attack.
            HeartWidgetManager.valueBoxHeartPumping.lowBlinkTreshold = -1f;

            if (HeartWidgetManager.illnessSlider != null)
            {

                arteriosclerosis = HeartWidgetManager.illnessSlider.sliderValue;
                Provider.cholesterin = arteriosclerosis;
            }

            // artherosclerosis painting morphtarget

            if (morphObject)
            {
                arteroMorph = ((arteriosclerosis - 30) * 10) / 6;

                if (arteroMorph < 0)
                    arteroMorph = 0;

                if (arteroMorph > 100)
                    arteroMorph = 100;

                morphObject.GetComponent<AnimationBridge>().SendMessage("SetArterosclerosisPercent", arteroMorph);
            }

            // First 6.5 s: a flat signal with a random pulse. It is re-rolled to an integer from
            // 180 to 219 whenever the countdown's tenths are even, and the slider range is pinned
            // to ±0.01 around it.
            if (exitusCountdown > 3.5f)
            {
                Provider.setFlattern(true);

                temp = (int)(exitusCountdown*10);

                if (temp % 2 == 0)
                {
                    rand = Random.Range(180, 220);
                }

                HeartWidgetManager.bPMSlider.show = false;
                HeartWidgetManager.microNutrientSlider.disabled = true;
                HeartWidgetManager.microNutrientSwitcher.disabled = true;
                HeartWidgetManager.conventionalMedicineSwitcher.disabled = true;
                HeartWidgetManager.conventionalMessage.show = false;
                HeartWidgetManager.lowSupplyMessage.disabled = true;
                HeartWidgetManager.bPMSlider.sliderValue = rand;
                HeartWidgetManager.bPMSlider.sliderValueMin = rand - 0.01f;
                HeartWidgetManager.bPMSlider.sliderValueMax = rand + 0.01f;
                // heartCaseLast still holds the cause, because the change handler does not
                // overwrite it with HeartAttack.
                if (heartCaseLast == HeartCase.CardiacInsufficiency)
                {
                    HeartWidgetManager.valueBoxHeartPumping.val = 0.3f;
                } else
                {
                    HeartWidgetManager.valueBoxHeartPumping.val = 3;
                }

            }
            else if (exitusCountdown > 0 && exitusCountdown < 3.5f)
            {
                Provider.setFlattern(false);
                HeartWidgetManager.bPMSlider.sliderValue = 220;
                HeartWidgetManager.bPMSlider.sliderValueMin = 219.99f;
                HeartWidgetManager.bPMSlider.sliderValueMax = 220.01f;
                if (heartCaseLast == HeartCase.CardiacInsufficiency)
                {
                    HeartWidgetManager.valueBoxHeartPumping.val = 0.1f;
                } else
                {
                    HeartWidgetManager.valueBoxHeartPumping.val = 1;
                }
            }
            // When the countdown runs out, Exitus is set and is handled further down in this same
            // frame.
            if (exitusCountdown < 0f)
            {
                Provider.setExitus();
                heartCase = HeartCase.Exitus;
            }

            // An illness slider maximum above 8 marks the arteriosclerosis scale (0..90), and 8 or
            // less marks the rhythm scale. Lowering the illness enough here revives the patient.
            // heartCaseLast is set to another case (HeartAttack for arteriosclerosis, so the nutrient
            // slider keeps its value) so the next frame re-runs init for the restored case.
            if (HeartWidgetManager.illnessSlider)
            {
                if (HeartWidgetManager.illnessSlider.sliderValueMax > 8)
                {
                    // Revival on the arteriosclerosis scale happens only untreated and below 80,
                    // just under the level that starts an attack.
                    if (treatmentCase == TreatmentCase.None && HeartWidgetManager.illnessSlider.sliderValue < 80)
                    {
                        arteriosclerosis = HeartWidgetManager.illnessSlider.sliderValue;
                        heartCase = HeartCase.Arteriosclerosis;
                        exitusCountdown = 10f;
                        Provider.reset();
                        
                        HeartbeatPlayer.StopHeartAttack();
                        Provider.stopHeartAttack();
                        
                        if(infarktGrey != null)
                        {
                            infarktGrey.GetComponent<TextureChanger>().SendMessage("goColored", 10);
                        }
                         if(infarktGreySide != null)
                        {
                            infarktGreySide.GetComponent<TextureChanger>().SendMessage("goColored", 10);
                        }
                        if(infarktGreyBoden != null)
                        {
                            infarktGreyBoden.GetComponent<TextureChanger>().SendMessage("goColored", 10);
                        }
                        heartCaseLast = HeartCase.HeartAttack;
                    }
                }
                else
                {
                    // On the rhythm scale, an illness below 3 revives the patient. heartCaseLast =
                    // Normal makes the next frame run init and the rhythm presets.
                    if (HeartWidgetManager.illnessSlider.sliderValue < 3f)
                    {
                        heartCase = HeartCase.HeartRhythmDisorder;
                        exitusCountdown = 10f;
                        Provider.reset();
                        HeartbeatPlayer.StopHeartAttack();

                        heartCaseLast = HeartCase.Normal;
                    }
                }
            }
        } // end of heart attack

        // exitus
        if (heartCase == HeartCase.Exitus)
        {
            hbp.SetHeartExitus();
            HeartEjection = 0f;
            HeartWidgetManager.bPMSlider.sliderValue = 0f;
            HeartWidgetManager.bPMSlider.sliderValueMin = 0f;
            HeartWidgetManager.bPMSlider.sliderValueMax = 0.01f;
            systolicDef = systolic = 0f;
            diastolicDef -= Mathf.Pow(((diastolicDef - 5f) / 20f), 2) * 20 * Time.deltaTime;
            diastolic = diastolicDef;
        }

        //// traditionell oder nicht?
        if (treatmentCase == TreatmentCase.Convetional_1 || treatmentCase == TreatmentCase.Convetional_2)
        {
            Provider.isTraditional = true;
        } else
        {
            Provider.isTraditional = false;
        }



        treatmentCaseLast = treatmentCase;
    }

    /// <summary>
    /// Turns pulse rises into BPMDelta. Falls only update BPMLast, so lowering the pulse never
    /// lowers pressure through this path.
    /// </summary>
    public void FixedUpdate()
    {
        if(BPMLast != HeartWidgetManager.bPMSlider.sliderValue)
        {
            if(BPMLast < HeartWidgetManager.bPMSlider.sliderValue)
            {
                BPMDelta += (HeartWidgetManager.bPMSlider.sliderValue - BPMLast) / BPMDeltaFaktor;
            }
            BPMDelta = Mathf.Clamp(BPMDelta, -30, 30);
            BPMLast = HeartWidgetManager.bPMSlider.sliderValue;
        }
    }

    /// <summary>
    /// After death, highlights the reset button in the main info box.
    /// </summary>
    public void OnGUI()
    {
        if(heartCase == HeartCase.Exitus)
        {
            MainInfoBox.instance.highlightResetButton = true;
        }
    }

    /// <summary>
    /// Each pressure moves toward its default at a speed that shrinks with the square root of the
    /// distance. Systolic 160 toward 120 starts at √40 × 5 ≈ 31.6 per second; diastolic 100 toward
    /// 80 at √20 / 2 × 7 ≈ 15.7. Within 0.1 they snap exactly.
    /// </summary>
    public void normalizeBloodpressure()
    {
        if (diastolic != diastolicDef)
        {
            diastolicDeltaRoot = Mathf.Sqrt(Mathf.Abs(diastolicDef - diastolic))/2;
            if (diastolic > diastolicDef)
            {
                diastolic -= diastolicDeltaRoot * 7f * Time.deltaTime;
            }
            if (diastolic < diastolicDef)
            {
                diastolic += diastolicDeltaRoot * 7f * Time.deltaTime;
            }
            if (diastolic < diastolicDef + BPNormaliseSpeed && diastolic > diastolicDef - BPNormaliseSpeed)
            {
                diastolic = diastolicDef;
            }
        }
        if (systolic != systolicDef)
        {
            systolicDeltaRoot = Mathf.Sqrt(Mathf.Abs(systolicDef - systolic));
            if (systolic > systolicDef)
            {
                systolic -= systolicDeltaRoot * 5f * Time.deltaTime;
            }
            if (systolic < systolicDef)
            {
                systolic += systolicDeltaRoot * 5f * Time.deltaTime;
            }
            if (systolic < systolicDef + BPNormaliseSpeed && systolic > systolicDef - BPNormaliseSpeed)
            {
                systolic = systolicDef;
            }
        }
    }

    /// <summary>
    /// BPMDelta first decays by 2 per second and is zeroed inside ±2 / 45. Any remaining rise adds
    /// half to systolic and a quarter to diastolic per second, and only while each stays within 10
    /// above its default.
    /// </summary>
    public void raisingSystolicBloodpressure()
    {

        if (BPMDelta > 0)
            BPMDelta -= BPMDeltaNormaliseSpeed * Time.deltaTime;
        if (BPMDelta < 0)
            BPMDelta += BPMDeltaNormaliseSpeed * Time.deltaTime;

        if (BPMDelta < BPMDeltaNormaliseSpeed / (BPMDeltaFaktor * 10) && BPMDelta > -BPMDeltaNormaliseSpeed / (BPMDeltaFaktor * 10))
            BPMDelta = 0f;

        if (BPMDelta > 0)
        {
            if (systolic < systolicDef + 10)
                systolic += BPMDelta / 2f * Time.deltaTime;
            if (diastolic < diastolicDef + 10 )
                diastolic += BPMDelta / 4f * Time.deltaTime;

        }
    }

    /// <summary>
    /// Sets the nutrient slider to the stored value minus 0.02 per unit of diuretic.
    /// </summary>
    public void diuretikaReduceMicroNutrient()
    {
        MicroNutrientSlider.instance.sliderValue = microNutrientLast -(0.02f * DiureticSliderDummy);
    }

    /// <summary>
    /// Growth scales with the distance of the slider above microUpper and with
    /// micronutrientNearHighEnd, so it slows as micronutrient nears 100.
    /// </summary>
    public void raiseMicronutrient()
    {
        micronutrient += (micronutrientNearHighEnd * (MicroNutrientSlider.instance.sliderValue - microUpper) * 0.05f * speedUp * Time.deltaTime);
    }

    /// <summary>
    /// Falls by micronutrientNearLowEnd × 10 per second, which shrinks as micronutrient nears 0.
    /// </summary>
    public void lowMicronutrient()
    {
        micronutrient -= (micronutrientNearLowEnd * 10f * Time.deltaTime);
    }

    /// <summary>
    /// Resets the state shared by all live cases. It snaps pressures to their defaults, re-enables
    /// the controls that exist, and restores ejection, water, pulse range and display thresholds.
    /// Callers then overwrite the case-specific values.
    /// </summary>
    public void init()
    {
        systolic = systolicDef;
        diastolic = diastolicDef;

        HeartWidgetManager.bPMSlider.show = true;
       
        
            if (HeartWidgetManager.microNutrientSwitcher != null)
                HeartWidgetManager.microNutrientSwitcher.disabled = false;
        
        
            if (HeartWidgetManager.microNutrientSlider != null)
                HeartWidgetManager.microNutrientSlider.disabled = false;
        
        
            if (HeartWidgetManager.conventionalMessage != null)
                HeartWidgetManager.conventionalMessage.disabled = false;
        
        
            if (HeartWidgetManager.conventionalMedicineSwitcher != null)
                HeartWidgetManager.conventionalMedicineSwitcher.disabled = false;
        
        HeartEjection = 100;
        waterValue = 65f;
        


        if (heartCase == HeartCase.Arteriosclerosis)
        {
            arteriosclerosis = 50f;
        }
        // The Last copies are synced so that a reset, for example arteriosclerosis going from 80
        // to 50, is not read as a drop that adds cholesterol.
        arteriosclerosisLast = arteriosclerosis;
        waterValueLast = waterValue;
        BPMLast = HeartWidgetManager.bPMSlider.sliderValue;

        if (MicroNutrientSlider.instance != null)
        {
            MicroNutrientSlider.instance.sliderValueMin = 0;
        }

        HeartWidgetManager.valueBoxBloodPressure.highTreshold = 150f;
        HeartWidgetManager.valueBoxBloodPressure.secondHighTreshold = 90f;
        HeartWidgetManager.valueBoxBloodPressure.lowTreshold = 70f;
        HeartWidgetManager.valueBoxBloodPressure.secondLowTreshold = 40f;
        // The pulse restarts at 65 in a 40..180 range. Case presets and treatments narrow or widen
        // the range later.
        HeartWidgetManager.bPMSlider.sliderValue = 65f;
        HeartWidgetManager.bPMSlider.sliderValueMin = 40f;
        HeartWidgetManager.bPMSlider.sliderValueMax = 180f;

        HeartWidgetManager.valueBoxHeartBeats.lowTreshold = 45f;
        HeartWidgetManager.valueBoxHeartBeats.highTreshold = 180f;

        HeartWidgetManager.bPMSlider.limitMax = 180f;
        HeartWidgetManager.bPMSlider.limitMin = 40f;

    }
}
