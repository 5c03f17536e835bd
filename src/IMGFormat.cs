/*
 * Two image formats, Tga and Jpg, with implicit values 0 and 1.
 */
using UnityEngine;

public enum IMGFormat
{
    Tga,
    Jpg
}
