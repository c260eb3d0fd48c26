/*
 * BepInEx IL2CPP plugin that writes drama states into DramaManager's per-player synced states.
 * Load registers DramaChecker with IL2CPP, applies the Harmony patches below and reads config.
 * Once the main game starts, a persistent DramaChecker object exists. States reach
 * SyncLocalDramaState from the ChangeState postfix and from DramaChecker each frame during combat.
 * A postfix on CheckSyncedPlayerStates then overwrites its three flags using only the master's
 * character slot.
 */
using BepInEx;
using BepInEx.IL2CPP;
using HarmonyLib;
using UnhollowerRuntimeLib;
using UnityEngine;
using VoiceIntesifier.Components;
using VoiceIntesifier.Configuration;

namespace VoiceIntesifier
{
    [BepInPlugin(GUID, MODNAME, VERSION)]
    public class VoiceIntesityMod : BasePlugin
    {        
        public const string MODNAME = "VoiceIntensity";
        public const string AUTHOR = "evlania";
        public const string GUID = "com." + MODNAME;
        public const string VERSION = "1.0.0";

        public static VoiceIntesityMod Current;
        public static DramaChecker Checker { get; set; }
        public bool AllowOtherPlayers;
        public bool SkipHostCheck;

        public override void Load()
        {
            // Registration must come before OnLoadGame calls AddComponent<DramaChecker>, because
            // the injected type has to exist in IL2CPP first.
            ClassInjector.RegisterTypeInIl2Cpp<DramaChecker>();

            Harmony harmony = new Harmony(MODNAME);
            harmony.PatchAll();

            Current = this;
            SkipHostCheck = false;

            ConfigurationManager.InitConfigs();
        }

        public static void OnLoadGame()
        {
            var CheckerOBJ = new GameObject();
            // Each StartMainGame.Start run creates another object, and Checker keeps only the
            // latest one.
            Checker = CheckerOBJ.AddComponent<DramaChecker>();

            // The checker survives scene loads.
            GameObject.DontDestroyOnLoad(CheckerOBJ);
        }
        [HarmonyPatch(typeof(StartMainGame), nameof(StartMainGame.Start))]
        public class Patch_StartMainGameStart
        {
            public static void Postfix(StartMainGame __instance)
            {
                OnLoadGame();
            }
        }

        [HarmonyPatch(typeof(DramaManager), nameof(DramaManager.ChangeState))]
        public class Patch_DramaManagerChangeState
        {
            public static void Postfix(DRAMA_State state, bool doSync = true)
            {
                // Spectators push nothing, and a call with doSync false is not resynced.
                if (!SNetwork.SNet.IsSpectator && doSync)
                    SyncLocalDramaState(state);
            }
        }

        [HarmonyPatch(typeof(DramaManager), nameof(DramaManager.CheckSyncedPlayerStates))]
        public class CheckSyncedPlayerStates
        {
            public static void Postfix(out bool hasCombat, out bool hasEncounter, out bool hasSneaking)
            {
                hasCombat = false;
                hasEncounter = false;
                hasSneaking = false;
                // If the master's CharacterIndex is 2, only SyncedPlayerStates[2] can set a flag.
                // If the index is outside the array, all three flags stay false.
                int characterIDToGet = SNetwork.SNet.Master.CharacterIndex;
                for (int i = 0; i < DramaManager.SyncedPlayerStates.Length; i++)
                {
                    if (characterIDToGet.Equals(i))
                    {
                        if (DramaManager.SyncedPlayerStates[i].Equals(DRAMA_State.Encounter))
                        {
                            hasEncounter = true;
                        }

                        if (DramaManager.SyncedPlayerStates[i].Equals(DRAMA_State.Combat))
                        {
                            hasCombat = true;
                        }

                        if (DramaManager.SyncedPlayerStates[i].Equals(DRAMA_State.Sneaking))
                        {
                            hasSneaking = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While EnableVoiceIntensity is off, nothing is sent. For example, with slots [Sneaking,
        /// Combat] and state Combat, only slot 0 is requested. Even then, that happens only if slot
        /// 0 is local or AllowAllPlayers is set.
        /// </summary>
        public static void SyncLocalDramaState(DRAMA_State state)
        {

            if (ConfigurationManager.EnableVoiceIntensity)
            {
                for (int i = 0; i < DramaManager.SyncedPlayerStates.Count; i++)
                {
                    if (DramaManager.SyncedPlayerStates[i] != state && (ConfigurationManager.AllowAllPlayers || IsCharacterIDLocal(i)))
                    {
                        // The current Tension is sent along with the new state.
                        DramaManager.WantToSyncState(i, state, DramaManager.Tension);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false whenever there is no local player agent, so no slot counts as local then.
        /// </summary>
        public static bool IsCharacterIDLocal(int CharacterID)
        {
            var wasLocalPlayer = Player.PlayerManager.TryGetLocalPlayerAgent(out var playerAgent);
            return wasLocalPlayer && playerAgent.CharacterID == CharacterID;
        }
    }
}
