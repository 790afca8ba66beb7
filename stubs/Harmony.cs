// Stand-in for UnpatchSelf, a member of the loader's own Harmony fork that Lib.Harmony lacks.
namespace HarmonyLib
{
    public static class HarmonyUnpatchSelf
    {
        /// <summary>Removes the patches registered under this instance's id only, never everyone's.</summary>
        public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
    }
}
