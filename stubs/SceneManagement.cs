// Stand-in for the Unity engine's scene loading: the scene is built again, through the builder the
// host registers, at the start of the next frame.
using StandIn;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(); }
    }
}
