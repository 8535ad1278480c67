// Placeholder until the 2D physics stand-in (stubs/Physics2D.cs) lands: delete this file then.
namespace UnityEngine
{
    public static class Physics2D { public static bool Simulate(float step) { return true; } }
}
