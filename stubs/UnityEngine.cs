// Stand-in for the Unity engine core (UnityEngine): objects, components, lifecycle, transforms, time, input. Written by the lead.
namespace UnityEngine { public class MonoBehaviour {} }
