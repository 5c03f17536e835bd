/// <summary>
/// Five job kinds: one modifier job and four normal or tangent calculations.
/// </summary>
public enum MegaJobType
{
    Modifier,
    FaceNormalCalc,
    VertexNormalCalc,
    FaceTangentCalc,
    VertexTangentCalc
}
