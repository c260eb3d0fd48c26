/*
 * Exercises the voice-intensity mod against the stubbed game. The static constructor writes a
 * config file, loads the mod once and keeps the two settings it read. Each test then drives
 * DramaManager, a DramaChecker or the cast helpers and asserts on SyncedPlayerStates or on return
 * values. The mod's settings, SNet, the local player and the synced states are static and shared
 * by all tests, so the tests that depend on them call Reset first.
 */
using System;
using System.IO;
using BepInEx;
using Player;
using SNetwork;
using VoiceIntesifier;
using VoiceIntesifier.Components;
using VoiceIntesifier.Utils;
using Xunit;
using static DramaManager;
using static VoiceIntesifier.Configuration.ConfigurationManager;

namespace VoiceIntensity.Tests
{
    public class VoiceIntesityModTests
    {
        /// <summary>
        /// Snapshot of the settings as loaded, kept because later tests assign EnableVoiceIntensity
        /// and AllowAllPlayers directly and xUnit fixes no test order.
        /// </summary>
        static readonly bool Enabled, AllowAll;

        static VoiceIntesityModTests()
        {
            Directory.CreateDirectory(Paths.ConfigPath);
            // Written before Load so the binds find these values. "true" converts to True, while
            // "maybe" cannot be converted to a bool, so that bind keeps its default.
            File.WriteAllText(CONFIG_PATH, "[Enable Voice Intensity]\nBoolean = true\n[Allow All Players Voice Intensity]\nBoolean = maybe\n");
            new VoiceIntesityMod().Load();
            Enabled = EnableVoiceIntensity;
            AllowAll = AllowAllPlayers;
        }

        static void Reset()
        {
            EnableVoiceIntensity = true;
            AllowAllPlayers = false;
            SNet.IsSpectator = false;
            // CharacterID 1 makes slot 1 the local player's slot in the expected state strings.
            PlayerManager.LocalPlayerAgent = new PlayerAgent { CharacterID = 1 };
            // A fresh four-slot list, all Exploration (value 0).
            SyncedPlayerStates = new() { 0, 0, 0, 0 };
        }

        static string States() => string.Join(" ", SyncedPlayerStates);

        [Fact]
        public void LoadReadsAndWritesTheConfig()
        {
            Assert.True(Enabled);
            Assert.False(AllowAll);
            // After Load, the file holds the parsed True and, later in the file, the default False
            // in place of "maybe". (?s) lets the dot cross the newlines between them.
            Assert.Matches("(?s)True.*False", File.ReadAllText(CONFIG_PATH));
        }

        [Fact]
        public void ChangeStateSyncsLocalOrEverySlot()
        {
            Reset();
            ChangeState(DRAMA_State.Sneaking);
            // With AllowAllPlayers false, only slot 1, the local player's, changes.
            Assert.Equal("Exploration Sneaking Exploration Exploration", States());
            AllowAllPlayers = true;
            ChangeState(DRAMA_State.Encounter);
            // With AllowAllPlayers true, all four slots take the new state.
            Assert.Equal("Encounter Encounter Encounter Encounter", States());
            // A call with doSync false, a call while spectating and a call with intensity disabled
            // must each leave the states untouched; the assertion below checks all three.
            ChangeState(DRAMA_State.Combat, false);
            SNet.IsSpectator = true;
            ChangeState(DRAMA_State.Combat);
            SNet.IsSpectator = false;
            EnableVoiceIntensity = false;
            ChangeState(DRAMA_State.Combat);
            Assert.Equal("Encounter Encounter Encounter Encounter", States());
        }

        [Fact]
        public void CheckerSetsEncounterOrCombatByTension()
        {
            Reset();
            // Built directly with IntPtr.Zero, so no GameObject or AddComponent is involved.
            var checker = new DramaChecker(IntPtr.Zero);
            CurrentState = new DRAMA_Combat();
            Tension = 79;
            // A Combat state with tension 79 yields Encounter; at 80, Combat. This puts the
            // threshold at 80.
            checker.Update();
            Assert.Equal("Exploration Encounter Exploration Exploration", States());
            Tension = 80;
            checker.Update();
            Assert.Equal("Exploration Combat Exploration Exploration", States());
            AllowAllPlayers = true;
            PlayerManager.LocalPlayerAgent = null;
            // Without a local player, Update changes nothing, even with AllowAllPlayers on.
            checker.Update();
            Assert.Equal("Exploration Combat Exploration Exploration", States());
        }

        [Fact]
        public void CheckSyncedStatesReadsMasterSlot()
        {
            SyncedPlayerStates = new() { DRAMA_State.Combat, DRAMA_State.Sneaking, DRAMA_State.Encounter, DRAMA_State.Combat };
            SNet.Master.CharacterIndex = 2;
            CheckSyncedPlayerStates(out var combat, out var encounter, out var sneaking);
            // Combat sits in slots 0 and 3, yet only Encounter is reported. The check therefore
            // reads only slot 2, the master's CharacterIndex, and not every slot as the stub's own
            // body would.
            Assert.Equal((false, true, false), (combat, encounter, sneaking));
        }

        [Fact]
        public void CastMatchesOwnTypeOnly()
        {
            Il2CppSystem.Object state = new DRAMA_Combat();
            Assert.True(Il2CPPUtils.Cast<Il2CppSystem.Object, DRAMA_Combat>(state, out var combat));
            Assert.Same(state, combat);
            // A plain Object is not a DRAMA_Combat, so IsEqual gives false.
            Assert.False(Il2CPPUtils.IsEqual<Il2CppSystem.Object, DRAMA_Combat>(new Il2CppSystem.Object()));
        }

        [Fact]
        public void StartMainGameHandsOnTheChecker()
        {
            // Cleared first, so the assertion proves that Start itself assigned a new checker.
            VoiceIntesityMod.Checker = null;
            new StartMainGame().Start();
            Assert.IsType<DramaChecker>(VoiceIntesityMod.Checker);
        }
    }
}
