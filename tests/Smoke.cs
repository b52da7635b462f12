using Xunit;
public class Smoke { [Fact] public void Loads () { Play.Load ("teste"); Assert.NotNull (UnityEngine.GameObject.Find ("Player")); } }
