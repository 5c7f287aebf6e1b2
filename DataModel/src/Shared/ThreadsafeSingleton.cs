/*
 * Lazily creates one instance per derived type using double-checked locking. Instance reads the
 * volatile field without a lock and enters the lock only while the field is still null. It
 * rechecks inside the lock, so two racing threads build one object. Creation refuses any type with
 * a public constructor and otherwise calls its non-public parameterless constructor by reflection.
 * Static fields here are separate for each T, so each singleton has its own instance and lock.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Shared
{
    /// <summary>
    /// Base class for a threadsafe implementation of the Singleton design pattern.
    /// </summary>
    /// <typeparam name="T">The concrete type to instantiate.</typeparam>
    public abstract class ThreadsafeSingleton<T> where T : class
    {
        private static readonly string invalidSingletonImplementation =
            "{0} has one or more accessible constructors. This violates singleton semantics. Please refactor.";

        protected static volatile T instance;
        /// <summary>
        /// Derived classes also lock this, e.g. PathManager.Startup, so their updates are
        /// serialised with creation.
        /// </summary>
        protected static object syncRoot = new Object();

        [System.Reflection.ObfuscationAttribute(Exclude = true)]
        public static T Instance
        {
            get
            {
                T result = instance;
                if (result == null)
                {
                    result = CreateInstanceSync();
                }
                return result;
            }
        }

        [System.Reflection.ObfuscationAttribute(Exclude = true)]
        private static T CreateInstanceSync()
        {
            lock (syncRoot)
            {
                T result = instance;
                if (result == null)
                {
                    result = CreateInstance();
                }
                return result;
            }
        }

        private static T CreateInstance()
        {
            Type type = typeof(T);
            // GetConstructors returns only public instance constructors, so a private constructor
            // passes this check.
            if (type.GetConstructors().Any())
            {
                throw new InvalidOperationException(String.Format(invalidSingletonImplementation, type.Name));
            }
            var result = (T)Activator.CreateInstance(type, true);
            instance = result;
            return result;
        }

        protected ThreadsafeSingleton()
        {
        }
    }
}
