/*
 * Exposes a gun's muzzle-flash particle systems as a public array.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
	public ParticleSystem[] muzzleFlash;
}
