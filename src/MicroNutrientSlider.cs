/// <summary>
/// The slider of the micronutrient supply (0..100), the cellular treatment; there is one per scene.
/// </summary>
public class MicroNutrientSlider : ValueSlider {
	public static MicroNutrientSlider instance;

	public override void Awake (){
		instance = this;
		base.Awake ();
	}
}
