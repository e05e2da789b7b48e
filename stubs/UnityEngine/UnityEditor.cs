// Empty namespace for the UnityEditor using (the editor is not part of this project): nothing in
// the game calls a member of it.
namespace UnityEditor { internal static class Unused { } }
