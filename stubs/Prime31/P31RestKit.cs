// Empty namespace for the P31RestKit using (Prime31's library is not part of this project):
// nothing in the game calls a member of it.
namespace P31RestKit { internal static class Unused { } }
