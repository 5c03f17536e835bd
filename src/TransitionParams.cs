/*
 * Serializable easing parameter holders: an empty base, an elastic variant with period and
 * amplitude, and a back variant with overshoot.
 */
using UnityEngine;

[System.Serializable]
public class TransitionParams
{
}

[System.Serializable]
public class ElasticTransitionParams : TransitionParams
{
    public float period;
    public float amplitude;
    public ElasticTransitionParams(float period, float amplitude)
    {
       this.period    = period;
       this.amplitude = amplitude;
    }
}

[System.Serializable]
public class BackTransitionParams : TransitionParams
{
    public float overshoot;
    public BackTransitionParams(float overshoot)
    {
       this.overshoot = overshoot;
    }
}
