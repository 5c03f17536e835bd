/*
 * Plays looped integer sample tables back as a flow trace and cross-fades between two of them.
 * SetupCurveTables turns heartBeat and heartBeat2 into float tables. Update advances one playhead
 * per table at the BPM slider rate, moves a texture cursor and runs the fade value
 * curveBlendAlpha. GetHeartValue samples both tables and blends them; AnimateHeart reads this
 * value each frame. setNewCurve and SetRhythmDefectLevel load a table into the slot the last fade
 * moved away from, start a fade toward it and rebuild the tables, which resets both playheads;
 * setStartCurve fills both slots with no fade.
 */
using UnityEngine;

public partial class OscilloscopeFlow : MonoBehaviour
{
    public static float yScale = 120;

    void HideWarnings()
    {
        Debug.Log(xOld + yOld + "" + gCurveCylces4 + "" + gCurve4 + "" + curveTrailStep + "" + curveTrailStep2 + "" + count+"");
    }

    public void Awake()
    {
        instance = this;

        // Both slots start on the same table, so the trace looks identical whatever the fade value
        // is.
        curveCylcesInTable = gCurveCylces0;
        heartBeat = gCurve0;

        curveCylcesInTable2 = gCurveCylces0;
        heartBeat2 = gCurve0;

        curveBlendAlpha = 0;
        curveBlendingStartTime = 0;
        curveBlendingDirection = 1;

        targetPos = 0;
        lastTargetPos = 0;

        xOld = 1000000;
        yOld = 0;

        targetTextureWidth = targetWidth;
        // At targetSpeed 1 the cursor crosses the texture in 120 seconds; in general one sweep
        // takes 120 / targetSpeed seconds.
        time2TextureScale = targetTextureWidth / 120f;

        SetupCurveTables();
    }

    public void Start()
    {
        setStartCurve(SceneManager.GetActualScenePositionX() - 1);
    }

    public void SetupCurveTables()
    {
        curveTableSize = heartBeat.Length;
        // Samples per second per unit of curveSpeed. With 4096 samples holding 4 cycles this is
        // about 17.07, and curveSpeed 60 moves 1024 samples a second, one cycle per second, so
        // curveSpeed reads as cycles per minute.
        time2CurveScale = curveTableSize / (curveCylcesInTable * 60f);

        // Both playheads go back to 0 whenever the tables are rebuilt, so any curve change
        // restarts the trace from its first sample.
        curvePos = 0;

        curve = new float[curveTableSize+1];
        var i = 0;
        while (i < curveTableSize)
        {
            // Maps 16-bit sample values into about -1..1.
            curve[i] = heartBeat[i] / 32768f;
            i++;
        }

        // The extra slot copies sample 0, so a rounded index equal to the size, or interpolation
        // reading index + 1, stays in range and wraps smoothly.
        curve[curveTableSize] = curve[0];

        curveTableSize2 = heartBeat2.Length;
        time2CurveScale2 = curveTableSize2 / (curveCylcesInTable2 * 60f);

        curvePos2 = 0;

        curve2 = new float[curveTableSize2+1];
        i = 0;
        while (i < curveTableSize2)
        {
            curve2[i] = heartBeat2[i] / 32768f;
            i++;
        }

        curve2[curveTableSize2] = curve2[0];

    }

    public void Update()
    {
        curveSpeed = HeartWidgetManager.bPMSlider.sliderValue;
        var curvePosStep = time2CurveScale * Time.deltaTime;
        var curvePos2Step = time2CurveScale2 * Time.deltaTime;

        var targetPosStep = time2TextureScale * Time.deltaTime;
        
        // doStep lets a single frame advance while paused; it is cleared later in every Update.
        if (!GlobalControl.isPaused || doStep)
        {
            curvePos += curveSpeed * curvePosStep * 1f;
            // Loops rather than one subtraction keep positions in [0, size) even when a long frame
            // steps past more than one table length.
            while (curvePos >= curveTableSize)
                curvePos -= curveTableSize;
            curvePos2 += curveSpeed * curvePos2Step * 1f;
            while (curvePos2 >= curveTableSize2)
                curvePos2 -= curveTableSize2;
            lastTargetPos = targetPos;
            targetPos += targetSpeed * targetPosStep * 1f;
            while (targetPos >= targetTextureWidth)
            {
                targetPos -= targetTextureWidth;
                if (alwaysRestartCourve)
                {
                    curvePos = 0;
                    curvePos2 = 0;
                    targetPos = 0;
                }
            }

            // A start time of 0 means the fade has not been stamped yet. Once the duration has
            // passed, alpha snaps to its end value (1 heading up, 0 heading down) and fading
            // stops. Stamping happens after this check, so a fade cannot end on the frame it
            // starts.
            if (Time.time - curveBlendingStartTime >= curveBlendingDuration && curveBlendingStartTime != 0)
            {
                curveBlendingStartTime = 0;
                curveBlendingStarted = false;
                curveBlendAlpha = (curveBlendingDirection == 1) ? 1 : 0;
            }
            
            if (curveBlendingStarted)
            {
                if (curveBlendingStartTime == 0)
                {
                    curveBlendingStartTime = Time.time;
                }

                if (curveBlendingDirection == 1)
                {
                    curveBlendAlpha = Mathf.Min(((Time.time - curveBlendingStartTime) / curveBlendingDuration), 1f);
                }
                else
                {
                    curveBlendAlpha = 1 - Mathf.Min(((Time.time - curveBlendingStartTime) / curveBlendingDuration), 1f);
                }
            }

        }

        // Curve samples covered per texture pixel for each table; count is the number of whole
        // pixels crossed this frame plus one.
        curveTrailStep = curvePosStep / targetPosStep * (curveSpeed / targetSpeed);
        curveTrailStep2 = curvePos2Step / targetPosStep * (curveSpeed / targetSpeed);
        curveBlendAlpha = Mathf.Clamp01(curveBlendAlpha);

        pos = Mathf.FloorToInt(targetPos);
        count = Mathf.FloorToInt(targetPos) - Mathf.FloorToInt(lastTargetPos) + 1;
        doStep = false;

        isSegmentDefected = false;
        // Only 4096-sample tables are split into 16 segments of 256; curvePos 1000 lies in segment
        // 3. Segments at or past numDefectiveParts count as intact; the others take their flag
        // from gArrSequenceDefeted.
        if (curveTableSize == 4096)
        {
            curSegmentNr = Mathf.FloorToInt(curvePos / 256);
            if (curSegmentNr > numDefectiveParts - 1)
            {
                isSegmentDefected = false;
            }
            else
            {
                isSegmentDefected = gArrSequenceDefeted[curSegmentNr];
            }
        }

    }

    public float GetHeartValue()
    {
        xGet = curvePos;
        while (xGet < 0)
            xGet += curveTableSize;
        while (xGet >= curveTableSize)
            xGet -= curveTableSize;
        xIntGet = Mathf.RoundToInt(xGet);
        yGet = curve[xIntGet];


        x2Get = curvePos2;
        while (x2Get < 0)
            x2Get += curveTableSize2;
        while (x2Get >= curveTableSize2)
            x2Get -= curveTableSize2;

        // At normal time scale the nearest sample of each table is used. Below the threshold,
        // values are interpolated linearly: xGet 10.25 between 0.2 and 0.6 gives 0.3.
        if (Time.timeScale >= timeScaleThreshold)
        {
            xIntGet = Mathf.RoundToInt(xGet);
            yGet = curve[xIntGet];

            xIntGet = Mathf.RoundToInt(x2Get);
            y2Get = curve2[xIntGet];

            // alpha 0 shows only curve and 1 only curve2; 0.25 mixes them 75 to 25.
            yGet = (yGet * (1f - curveBlendAlpha)) + (y2Get * curveBlendAlpha);
        }
        else
        {
            xIntGet = Mathf.FloorToInt(xGet);
            yGet = (xGet - xIntGet) * (curve[xIntGet + 1] - curve[xIntGet]) + curve[xIntGet];

            xIntGet = Mathf.FloorToInt(x2Get);
            y2Get = (x2Get - xIntGet) * (curve2[xIntGet + 1] - curve2[xIntGet]) + curve2[xIntGet];

            yGet = (yGet * (1f - curveBlendAlpha)) + (y2Get * curveBlendAlpha);

            
            // If interpolation moves more than 0.05 from the last returned value, the
            // nearest-sample result is used instead; yGetLast is only updated in this slow branch.
            if (Mathf.Abs(yGet - yGetLast) > 0.05f)
            {
                xIntGet = Mathf.RoundToInt(xGet);
                yGet = curve[xIntGet];

                xIntGet = Mathf.RoundToInt(x2Get);
                y2Get = curve2[xIntGet];

                yGet = (yGet * (1f - curveBlendAlpha)) + (y2Get * curveBlendAlpha);
            }

            yGetLast = yGet;
            
        }

        return yGet;
    }

    public float GetHeartPeriod()
    {
        // Position within the current cycle as 0..1, from slot 1 only: 4096 samples, 4 cycles and
        // curvePos 1536 give 1.5, so 0.5.
        xGet = curvePos * curveCylcesInTable / heartBeat.Length;
        return xGet % 1f;
    }

    public void setValue(float _speed)
    {
        // Update reloads curveSpeed from the BPM slider each frame, so this value holds only until
        // then.
        curveSpeed = _speed;
    }

    public void setStartCurve(int _index)
    {
        int[] _curve = null;
        float _curveCyclesInTable = 1;

        // Indices 0 to 4 all load table 0 and 5 loads table 5; both slots get the same table with
        // fading off, so the change shows at once.
        switch (_index)
        {
            case 0:
                _curveCyclesInTable = gCurveCylces0;
                _curve = gCurve0;
                break;
            case 1:
                _curveCyclesInTable = gCurveCylces0;
                _curve = gCurve0;
                break;
            case 2:
                _curveCyclesInTable = gCurveCylces0;
                _curve = gCurve0;
                break;
            case 3:
                _curveCyclesInTable = gCurveCylces0;
                _curve = gCurve0;
                break;
            case 4:
                _curveCyclesInTable = gCurveCylces0;
                _curve = gCurve0;
                break;
            case 5:
                _curveCyclesInTable = gCurveCylces5;
                _curve = gCurve5;
                break;
            default:
                Debug.Log("Illegal curve index!!!");
                break;
        }

        curveCylcesInTable = _curveCyclesInTable;
        heartBeat = _curve;

        curveCylcesInTable2 = _curveCyclesInTable;
        heartBeat2 = _curve;

        curveBlendAlpha = 0;
        curveBlendingDirection = 1;
        curveBlendingStarted = false;
        curveBlendingStartTime = 0;

        SetupCurveTables();

        if (_index == 4)
        {
            SetRhythmDefectLevel(4);
        }
    }

    public void setNewCurve(int _index)
    {
        int[] _curve = null;
        float _curveCyclesInTable = 1;
        // speed change
        switch (_index)
        {
            case 0:
                _curveCyclesInTable = gCurveCylces0;
                _curve = gCurve0;
                break;
            case 1:
                _curveCyclesInTable = gCurveCylces1;
                _curve = gCurve1;
                break;
            case 2:
                _curveCyclesInTable = gCurveCylces2;
                _curve = gCurve2;
                break;
            case 3:
                _curveCyclesInTable = gCurveCylces0;
                _curve = gCurve0;
                break;
            case 4:
                _curveCyclesInTable = gCurveCylces0;
                _curve = gCurve0;
                break;
            case 5:
                _curveCyclesInTable = gCurveCylces5;
                _curve = gCurve5;
                break;
            default:
                Debug.Log("Illegal curve index!!!");
                break;
        }

        // The new table goes into the slot the last fade moved away from. With direction 1, slot 1
        // is loaded and alpha runs from 1 to 0; otherwise slot 2 is loaded and alpha runs from 0
        // to 1. After Awake both slots match, so the first call shows no jump.
        if (curveBlendingDirection == 1)
        {
            curveCylcesInTable = _curveCyclesInTable;
            heartBeat = _curve;
            curveBlendAlpha = 1;
            curveBlendingDirection = -1;
            curveBlendingStarted = true;
            curveBlendingStartTime = 0;
        }
        else
        {
            curveCylcesInTable2 = _curveCyclesInTable;
            heartBeat2 = _curve;
            curveBlendAlpha = 0;
            curveBlendingDirection = 1;
            curveBlendingStarted = true;
            curveBlendingStartTime = 0;
        }

        // Ordinary curves clear all 16 segment defect flags.
        for (int i = 0; i < 16; i++)
            gArrSequenceDefeted[i] = false;

        SetupCurveTables();

        // For index 4 this call loads table 0 into one slot and flips direction;
        // SetRhythmDefectLevel then loads arrhythmia level 4 into the other slot and flips back.
        // The fade therefore runs from table 0 to the arrhythmia table.
        if (_index == 4)
        {
            SetRhythmDefectLevel(4);
        }
    }


    public void SetRhythmDefectLevel(int _level)
    {
        // An out-of-range level is only logged; the method carries on.
        if (_level<0 || _level>5)
        {
            Debug.LogError("SetRhythmDefectLevel wrong level : " + _level);
        }

        bool[] defeted = null;
        int[] _curve = null;
        float _curveCyclesInTable = 1;

        // speed change
        switch (_level)
        {
            case 0:
                defeted = gDeffectArrhythmia0;
                _curveCyclesInTable = gCurveArrhythmiaCylces0;
                _curve = gCurveArrhythmia0;
                break;
            case 1:
                defeted = gDeffectArrhythmia1;
                _curveCyclesInTable = gCurveArrhythmiaCylces1;
                _curve = gCurveArrhythmia1;
                break;
            case 2:
                defeted = gDeffectArrhythmia2;
                _curveCyclesInTable = gCurveArrhythmiaCylces2;
                _curve = gCurveArrhythmia2;
                break;
            case 3:
                defeted = gDeffectArrhythmia3;
                _curveCyclesInTable = gCurveArrhythmiaCylces3;
                _curve = gCurveArrhythmia3;
                break;
            case 4:
                defeted = gDeffectArrhythmia4;
                _curveCyclesInTable = gCurveArrhythmiaCylces4;
                _curve = gCurveArrhythmia4;
                break;
            case 5:
                defeted = gDeffectArrhythmia5;
                _curveCyclesInTable = gCurveArrhythmiaCylces5;
                _curve = gCurveArrhythmia5;
                break;
            default:
                Debug.Log("Illegal curve index!!!");
                break;
        }

        if (curveBlendingDirection == 1)
        {
            curveCylcesInTable = _curveCyclesInTable;
            heartBeat = _curve;
            curveBlendAlpha = 1;
            curveBlendingDirection = -1;
            curveBlendingStarted = true;
            curveBlendingStartTime = 0;
        }
        else
        {
            curveCylcesInTable2 = _curveCyclesInTable;
            heartBeat2 = _curve;
            curveBlendAlpha = 0;
            curveBlendingDirection = 1;
            curveBlendingStarted = true;
            curveBlendingStartTime = 0;
        }

        // Copies the first 16 flags, so every level's defect array needs at least 16 entries.
        for (int i = 0; i < 16; i++)
            gArrSequenceDefeted[i] = defeted[i];

        SetupCurveTables();
    }
}
