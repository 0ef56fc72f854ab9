// Stand-in for Applifier Impact's Unity component: the type only (the game passes an instance around); it never has an ad.
using UnityEngine;

public class ApplifierImpactMobile : MonoBehaviour { }
