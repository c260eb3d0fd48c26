/*
 * Unity component that checks every frame whether a local player agent exists and the drama state
 * is combat, and if so pushes a tension-based state into the mod's drama sync.
 */
using System;
using UnityEngine;
using UnhollowerRuntimeLib;
using VoiceIntesifier;

namespace VoiceIntesifier.Components
{
    public class DramaChecker : MonoBehaviour
    {
        public DramaChecker(IntPtr p) : base(p) { }

        public void Update()
        {
            if (Player.PlayerManager.TryGetLocalPlayerAgent(out _))
            {
                if (DramaManager.CurrentState.GetIl2CppType() == Il2CppType.Of<DRAMA_Combat>())
                {
                    // Tension below 80 sends Encounter and 80 or more sends Combat. For example,
                    // 79 gives Encounter.
                    VoiceIntesityMod.SyncLocalDramaState(DramaManager.Tension < 80 ? DRAMA_State.Encounter : DRAMA_State.Combat);
                }
            }
        }
    }
}
