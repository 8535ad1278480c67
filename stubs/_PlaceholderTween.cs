// Placeholder until the tween library stand-in (stubs/GoTween.cs) lands: delete this file then.
public static class Go { internal static void Tick(float deltaTime) { } }
