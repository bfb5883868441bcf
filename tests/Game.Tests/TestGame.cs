// Test helpers: a fresh game in a temporary data folder, driven through the example player's commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class TestGame : IDisposable
    {
        protected readonly string DataDir;

        protected TestGame()
        {
            DataDir = Path.Combine(Path.GetTempPath(), "wordgame-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            Engine.Reset();
            ResetStatics();
        }

        // A new start of the program on the same data folder.
        protected void Restart()
        {
            Engine.Reset();
            ResetStatics();
            StartGame();
        }

        static void ResetStatics()
        {
            // Every static of the game and the service stand-ins back to its first value, as at a new start.
            foreach (Assembly a in new[] { typeof(SaveSystem).Assembly, typeof(FB).Assembly })
                foreach (Type t in a.GetTypes())
                {
                    FieldInfo[] fields = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                    if (t.Namespace == "UnityEngine" || t.IsGenericTypeDefinition || fields.Any(f => f.IsInitOnly)) continue;
                    foreach (FieldInfo f in fields)
                        if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    if (t.TypeInitializer == null) continue;
                    // Reflection will not run a type initializer twice; a call from generated code does.
                    DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
                    ILGenerator il = rerun.GetILGenerator();
                    il.Emit(OpCodes.Call, t.TypeInitializer);
                    il.Emit(OpCodes.Ret);
                    ((System.Action)rerun.CreateDelegate(typeof(System.Action)))();
                }
        }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }

        protected void StartGame() { ExamplePlayer.Scenes.Start(); }
        protected string Run(string command) { return ExamplePlayer.Commands.Run(command); }
        protected static T Find<T>() where T : Component { return (T)Engine.FindInScene(typeof(T)); }
        protected static decimal Coins() { return Unibiller.GetCurrencyBalance("coins"); }
        protected static System.Collections.Generic.List<Tile> Tiles { get { return TileSpawner.getCmp().getTilePool(); } }

        // Enters a level as the player does: the map, the level's button, Play in its intro. The enemies, when
        // given, replace the level's own; the random numbers start from the level's number.
        protected void EnterLevel(int level, params string[] enemies)
        {
            Run("load NewFrontEnd");
            Run("wait 1");
            if (enemies.Length > 0)
            {
                System.Collections.Generic.List<WaveEnemyInfo> wave = LevelLibrary.GetWorldInfo(0).levels[level].waves[0].enemies;
                wave.Clear();
                foreach (string enemy in enemies) wave.Add(new WaveEnemyInfo(enemy));
            }
            Run("click Level" + level + "/LevelButton/Button");
            Run("click Intro/Play");
            Assert.Equal("Level_Dynamic", Application.loadedLevelName);
            UnityEngine.Random.seed = level;
            Run("wait 1.5");
        }

        // Fixes the battle deal's letters, as the tutorial's fixed sets do.
        protected static void Deal(string letters)
        {
            for (int i = 0; i < letters.Length; i++)
            {
                Tiles[i].setLetter(letters[i]);
                Tiles[i].setScore(TileSpawner.getCmp().nGetLetterScore(letters[i]));
            }
        }
    }
}
