/*
 * Draws a floating sketch palette with two rows of image buttons: the tools (pen, marker, rubber,
 * camera) plus undo, redo and clear, then six fixed colors. Tool and color choices write straight
 * into shared static settings (DrawingOptions, GUIControl.pickedColor, PenController.noDrawing),
 * so the palette itself only tracks which toggle is lit. Paint mode switches the window between
 * layer 2 with focus and layer 0. Every frame, Update recomputes the button size and window size
 * from the screen and keeps the window's position.
 */
using UnityEngine;


public class SketchPaletteInfoBox : InfoBox
{
    /// <summary>
    /// Set in Awake and cleared in Destroy, so it is null whenever no palette exists.
    /// </summary>
    public static SketchPaletteInfoBox instance;

    /// <summary>
    /// Fractions of screen size; CalcRelWindowSize overwrites relWidth and relHeight before Awake
    /// uses them.
    /// </summary>
    private float relWidth = 0.37f;
    private float relX = 0.55f;
    private float relY = 0.05f;
    private float relHeight = 0.2f;

    bool paintMode = false;

    private float relButtonSize = 32.0f / 1024;

    private int buttonSize;
    private float relSpacing = 0.015f;
    private float alpha = 1f;

    private GUISkin mySkin;
    private int spacing;
    private Rect myRect;
    public GameObject sketchGO;

    /// <summary>
    /// Exactly one tool flag and one color flag are true at the end of each DrawMainContent pass;
    /// pen and red start selected.
    /// </summary>
    private bool penState = true;
    private bool markerState = false;
    private bool rubberState = false;
    private bool cameraState = false;

    private bool colorGreenState = false;
    private bool colorBlueState = false;
    private bool colorYellowState = false;
    private bool colorBlackState = false;
    private bool colorRedState = true;
    private bool colorWhiteState = false;

    public override void Awake()
    {
        instance = this;

        SetOptions(0, true, false, false, true, true);
        backgroundShading = false;

        // Sizes are computed before SetRelativeBounds, so the window opens at relX, relY with its
        // computed width and height rather than the field defaults.
        UpdateButtonSize();
        CalcRelWindowSize();
        SetRelativeBounds(relX, relY, relX + relWidth, relY + relHeight);

        SetPaintMode(true);

        mySkin = Resources.Load("core/modules/sketch/skins/TuesdaySkin") as GUISkin;

        penState = true;
        colorRedState = true;

        base.Awake();
    }

    protected override string GetTitle()
    {
        return Language.actualCoreLanguage.GetTerm("core_module_sketch").title;
    }

    public override void Destroy()
    {
        // Leaves drawing disabled through noDrawing and puts the window at layer 0 before the base
        // teardown.
        instance = null;
        SetPaintMode(false);
        PenController.noDrawing = true;
        base.Destroy();
    }

    protected override void DrawMainContent()
    {
        GUILayout.BeginHorizontal();

        // Toggle keeps returning true while the pen stays lit, so this block re-applies its
        // settings on every pass, not only on the click. Clicking an already lit toggle returns
        // false and leaves it lit. Example: with the pen lit and the marker clicked, this block
        // runs first, then the marker block resets all flags and wins, so the marker's size and
        // 0.5 alpha stand.
        if (GUILayout.Toggle(penState, "", mySkin.GetStyle("PainterPen"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            DrawingOptions.size = 1.3f;
            DrawingOptions.isBrush = true;
            alpha = 1;
            // Keeps the chosen RGB and swaps only the alpha, so changing tool never changes the
            // color.
            GUIControl.pickedColor = new Color(GUIControl.pickedColor.r, GUIControl.pickedColor.g, GUIControl.pickedColor.b, alpha);
            PenController.noDrawing = false;
            SetPaintMode(true);
            resetStates();

            penState = true;
        }

        GUILayout.Space(spacing);

        if (GUILayout.Toggle(markerState, "", mySkin.GetStyle("PainterMarker"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            // Marker width scales with the user font multiplier, unlike the fixed pen and rubber
            // sizes.
            DrawingOptions.size = 4 * Layout.userFontSizeMultiplicator;
            DrawingOptions.isBrush = true;
            alpha = 0.5f;
            GUIControl.pickedColor = new Color(GUIControl.pickedColor.r, GUIControl.pickedColor.g, GUIControl.pickedColor.b, alpha);
            PenController.noDrawing = false;
            SetPaintMode(true);
            resetStates();

            markerState = true;
        }

        GUILayout.Space(spacing);

        if (GUILayout.Toggle(rubberState, "", mySkin.GetStyle("PainterRubber"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            // isBrush is false only for this tool; alpha stays as the previous tool left it.
            DrawingOptions.size = 5;
            DrawingOptions.isBrush = false;
            PenController.noDrawing = false;
            SetPaintMode(true);
            resetStates();

            rubberState = true;
        }

        GUILayout.Space(spacing);

        if (GUILayout.Toggle(cameraState, "", mySkin.GetStyle("PainterCamera"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            PenController.noDrawing = true;
            SetPaintMode(false);
            resetStates();

            cameraState = true;
        }

        GUILayout.Space(spacing);

        // These buttons act once per click, and each then restores paint mode without changing
        // which tool is lit or the noDrawing flag.
        if (GUILayout.Button("", mySkin.GetStyle("PainterUndo"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            DrawingControl.UndoLastStep();
            SetPaintMode(true);
        }

        GUILayout.Space(spacing);

        if (GUILayout.Button("", mySkin.GetStyle("PainterRedo"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            DrawingControl.RedoLastStep();
            SetPaintMode(true);
        }

        GUILayout.Space(spacing);

        if (GUILayout.Button("", mySkin.GetStyle("PainterDelete"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            DrawingControl.ClearActualDrawing();
            SetPaintMode(true);
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginVertical();
        GUILayout.Space(spacing);
        GUILayout.EndVertical();

        GUILayout.BeginHorizontal();

        GUILayout.Space(spacing * 1.5f);

        if (GUILayout.Toggle(colorRedState, "", mySkin.GetStyle("PainterColorRed"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            // Colors are RGB bytes divided by 255 with the current tool's alpha, so a color picked
            // under the marker stays half transparent.
            GUIControl.pickedColor = new Color(213f / 255f, 41.0f / 255f, 18f / 255f, alpha);
            resetColorStates();

            colorRedState = true;
        }

        GUILayout.Space(spacing);

        if (GUILayout.Toggle(colorGreenState, "", mySkin.GetStyle("PainterColorGreen"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            GUIControl.pickedColor = new Color(22f / 255f, 138f / 255f, 76f / 255f, alpha);
            resetColorStates();

            colorGreenState = true;
        }

        GUILayout.Space(spacing);

        if (GUILayout.Toggle(colorBlueState, "", mySkin.GetStyle("PainterColorBlue"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            GUIControl.pickedColor = new Color(0f / 255f, 158f / 255f, 225f / 255f, alpha);
            resetColorStates();

            colorBlueState = true;
        }

        GUILayout.Space(spacing);

        if (GUILayout.Toggle(colorYellowState, "", mySkin.GetStyle("PainterColorYellow"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            GUIControl.pickedColor = new Color(255f / 255f, 237f / 255f, 0f / 255f, alpha);
            resetColorStates();

            colorYellowState = true;
        }

        GUILayout.Space(spacing);

        if (GUILayout.Toggle(colorBlackState, "", mySkin.GetStyle("PainterColorBlack"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            GUIControl.pickedColor = new Color(0f / 255f, 0f / 255f, 0f / 255f, alpha);
            resetColorStates();

            colorBlackState = true;
        }

        GUILayout.Space(spacing);

        if (GUILayout.Toggle(colorWhiteState, "", mySkin.GetStyle("PainterColorWhite"), GUILayout.Width(buttonSize), GUILayout.Height(buttonSize)))
        {
            GUIControl.pickedColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, alpha);
            resetColorStates();

            colorWhiteState = true;
        }

        GUILayout.EndHorizontal();
    }

    private void resetStates()
    {
        penState = false;
        markerState = false;
        rubberState = false;
        cameraState = false;
    }

    private void resetColorStates()
    {
        colorRedState = false;
        colorGreenState = false;
        colorBlueState = false;
        colorYellowState = false;
        colorBlackState = false;
        colorWhiteState = false;
    }

    private void SetPaintMode(bool newPaintMode)
    {
        // Runs on every pass for a lit drawing tool, so the window keeps its focus and layer 2
        // continuously.
        if (newPaintMode)
        {
            SetFocus();
            SetLayer(2);
        }
        else
        {
            SetLayer(0);
        }
        
        paintMode = newPaintMode;
    }

    public override void OnGUI()
    {
        // Draws the camera textures before the window, so the window's GUI paints over them.
        CamScript.DrawTextures();

        base.OnGUI();

    }

    public override void Update()
    {
        base.Update();

        // Recomputing each frame lets button and window sizes follow screen resizes and changes to
        // the font multipliers.
        UpdateButtonSize();

        SetBounds();
    }

    public override void Close()
    {
        GameObject.Destroy(sketchGO);
        GameObject.Destroy(NetworkManager.penGO);

        base.Close();
    }

    void CalcRelWindowSize()
    {
        // Seven top-row buttons plus seven spacings: 7*0.03125 + 7*0.015 = 0.32375 of screen width
        // at multiplier 1, about 331 px on a 1024 px screen.
        relWidth = (7 * relButtonSize + 7 * relSpacing) * Layout.userFontSizeExtraMultiplicator;
        // Sums two button rows, a term from screen shape, a font-scaled margin and two spacings.
        // At 1024x768 with both multipliers at 1: 0.0625 + sqrt(0.8/768)*1.333^2 ≈ 0.0574, plus
        // 0.025 and 0.03, gives about 0.175, roughly 134 px. The 1.0f factor forces float
        // division, since integer 1024/768 gives 1.
        relHeight = (2 * relButtonSize + Mathf.Sqrt(0.8f / Screen.height) * Mathf.Pow(((1.0f * Screen.width) / Screen.height), 2)
        + 0.025f * Layout.userFontSizeMultiplicator + 2 * relSpacing) * Layout.userFontSizeExtraMultiplicator;
    }

    void SetBounds()
    {
        CalcRelWindowSize();

  
        // Keeps the current position from bounds, so a moved window stays put and only its size is
        // replaced.
        myRect.x = bounds.x;
        myRect.y = bounds.y;
        myRect.width = relWidth * Screen.width;
        myRect.height = relHeight * Screen.height;
        bounds = myRect;
    }

    public void UpdateButtonSize()
    {
        // The int casts truncate: at 1024 px width and multiplier 1, buttons are 32 px and the
        // spacing 0.015*1024 = 15.36 becomes 15.
        buttonSize = (int)(relButtonSize * Screen.width * Layout.userFontSizeExtraMultiplicator);
        spacing = (int)(relSpacing * Screen.width * Layout.userFontSizeExtraMultiplicator);
    }
}
