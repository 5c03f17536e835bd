/*
 * Three networks whose values, 0 to 2, index SocialLinkControl's logos array.
 */
using UnityEngine;

public enum SocialNetworkType
{
	FACEBOOK,
	TWITTER,
	GOOGLE_PLUS
}
