/// <summary>
/// Three normal sources, Normals, Vertices or Average, valued 0 to 2.
/// </summary>
public enum MegaNormType
{
    Normals,
    Vertices,
    Average
}
