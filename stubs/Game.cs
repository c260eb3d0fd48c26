// Plain stand-in for GTFO: only the members that the mod names, settable by a caller.
using System.Runtime.CompilerServices;
using UnhollowerBaseLib;

public enum DRAMA_State
{
    Exploration, Sneaking, Encounter, Combat
}

public class DRAMA_Combat : Il2CppSystem.Object
{
}

public class StartMainGame
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }
}

public static class DramaManager
{
    public static Il2CppStructArray<DRAMA_State> SyncedPlayerStates = new() { 0, 0, 0, 0 };
    public static Il2CppSystem.Object CurrentState = new();
    public static float Tension;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ChangeState(DRAMA_State state, bool doSync = true)
    {
        CurrentState = state == DRAMA_State.Combat ? new DRAMA_Combat() : new Il2CppSystem.Object();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CheckSyncedPlayerStates(out bool hasCombat, out bool hasEncounter, out bool hasSneaking)
    {
        hasCombat = SyncedPlayerStates.Contains(DRAMA_State.Combat);
        hasEncounter = SyncedPlayerStates.Contains(DRAMA_State.Encounter);
        hasSneaking = SyncedPlayerStates.Contains(DRAMA_State.Sneaking);
    }

    public static void WantToSyncState(int playerIndex, DRAMA_State state, float tension) => SyncedPlayerStates[playerIndex] = state;
}

namespace SNetwork
{
    public static class SNet
    {
        public static bool IsSpectator;
        public static SNet_Player Master = new();
    }

    public class SNet_Player
    {
        public int CharacterIndex;
    }
}

namespace Player
{
    public class PlayerAgent
    {
        public int CharacterID;
    }

    public static class PlayerManager
    {
        public static PlayerAgent LocalPlayerAgent;

        public static bool TryGetLocalPlayerAgent(out PlayerAgent agent)
        {
            agent = LocalPlayerAgent;
            return agent != null;
        }
    }
}
