using UnityEngine;

/// <summary>
/// Easing of a progress t from 0..1 to 0..1 (t is clamped). type: 0 linear, 1 sine, 2 quad, 3 cubic,
/// 4 quart, 5 quint, 6 expo, 7 circ, 8 elastic, 9 back, 10 bounce; ease: 0 in, 1 out, 2 in-out.
/// multi above 1 applies the ease that many times in a row, which sharpens the curve.
/// </summary>
public static class TransitionCS {

	public static ElasticTransitionParams elasticParams = new ElasticTransitionParams(0.3f, 1f);
	public static BackTransitionParams backParams = new BackTransitionParams(1.70158f);

	public static float Calc (int type, int ease, float t, int multi = 0){
		t = Mathf.Clamp01(t);
		for (int i = 0; i < Mathf.Max(multi, 1); i++) {
			if (ease == 0) t = EaseIn(type, t);
			else if (ease == 1) t = 1f - EaseIn(type, 1f - t);
			else t = t < 0.5f ? EaseIn(type, t * 2f) / 2f : 1f - EaseIn(type, 2f - t * 2f) / 2f;
		}
		return t;
	}

	public static float SimpleEaseInOutQuad (float t){
		return Calc(2, 2, t);
	}

	// The ease-in form of each type; out and in-out are mirrored from it.
	static float EaseIn (int type, float t){
		if (t <= 0f || t >= 1f) return t;
		switch (type) {
		case 1: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case 2: case 3: case 4: case 5: return Mathf.Pow(t, type);
		case 6: return Mathf.Pow(2f, 10f * (t - 1f));
		case 7: return 1f - Mathf.Sqrt(1f - t * t);
		case 8:
			float p = elasticParams.period, a = Mathf.Max(elasticParams.amplitude, 1f);
			float s = p / (2f * Mathf.PI) * Mathf.Asin(1f / a);
			return -a * Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1f - s) * 2f * Mathf.PI / p);
		case 9: float o = backParams.overshoot; return t * t * ((o + 1f) * t - o);
		case 10: return 1f - BounceOut(1f - t);
		default: return t;
		}
	}

	static float BounceOut (float t){
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
