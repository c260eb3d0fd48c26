// Plays BepInEx's and GTFO's part: loads the plug-in, starts a level, runs a frame per argument.
using System;
using Player;
using VoiceIntesifier;

new VoiceIntesityMod().Load();
PlayerManager.LocalPlayerAgent = new PlayerAgent { CharacterID = 1 };
// Start hands on the Checker that the loop below updates.
new StartMainGame().Start();
foreach (var arg in args)
{
    // Each argument is State or State:Tension; Combat:85 sets Tension to 85, then the state.
    var parts = arg.Split(':');
    if (parts.Length > 1)
        DramaManager.Tension = float.Parse(parts[1]);
    DramaManager.ChangeState(Enum.Parse<DRAMA_State>(parts[0]));
    VoiceIntesityMod.Checker.Update();
    DramaManager.CheckSyncedPlayerStates(out var hasCombat, out var hasEncounter, out var hasSneaking);
    Console.WriteLine($"{arg}: {string.Join(" ", DramaManager.SyncedPlayerStates)} combat={hasCombat} encounter={hasEncounter} sneaking={hasSneaking}");
}
