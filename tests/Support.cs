using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using BigTwo.Example;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BigTwo.Tests
{
    /// <summary>
    /// A fresh install of the game for one test: its own PlayerPrefs and server data in a temporary
    /// folder, the engine emptied and the game's static state as at a new start of the program.
    /// </summary>
    public sealed class Fresh : IDisposable
    {
        public readonly string Dir = Directory.CreateTempSubdirectory("bigtwo").FullName;

        public Fresh()
        {
            Environment.SetEnvironmentVariable("BIGTWO_DATA", Dir);
            Environment.SetEnvironmentVariable("GAMESPARKS_DATA", null);
            Restart();
        }

        /// <summary>Ends the program and starts it again on the same saved data.</summary>
        public void Restart()
        {
            Engine.Reset();
            foreach (Type t in typeof(global::Test).Assembly.GetTypes())
            {
                if (t.IsGenericTypeDefinition || (t.Namespace ?? "").StartsWith("UnityEngine")) continue;
                Rerun(t);
                if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
                    Rerun(t.BaseType);
            }
        }

        /// <summary>Clears a type's static fields and runs its static constructor again (reflection's Invoke does not, once the type is set up).</summary>
        private static void Rerun(Type type)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
            ConstructorInfo cctor = type.TypeInitializer;
            if (cctor == null) return;
            var method = new DynamicMethod("cctor", null, Type.EmptyTypes, cctor.DeclaringType.Module, true);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Call, cctor);
            il.Emit(OpCodes.Ret);
            ((Action)method.CreateDelegate(typeof(Action)))();
        }

        public Host Start(string scene = null) { return new Host(scene); }

        public void Dispose()
        {
            Engine.Reset();
            Directory.Delete(Dir, true);
        }
    }
}
