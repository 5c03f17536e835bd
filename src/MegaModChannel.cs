/// <summary>
/// Bit flags in which each channel owns one bit, so channels combine with bitwise OR; All sets the
/// low fifteen bits.
/// </summary>
public enum MegaModChannel
{
    None = 0,
    Verts = 1,
    UV = 2,
    UV1 = 4,
    UV2 = 8,
    Normals = 0x10,
    Tris = 0x20,
    Col = 0x40,
    Selection = 0x80,
    All = 0x7fff
}
