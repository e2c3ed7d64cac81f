/*
 * Keeps one process-wide stack of EventHandler callbacks and runs them when the current AppDomain
 * unloads or the process exits. The single instance comes from the static field initializer, whose
 * constructor subscribes to both events; AddHandler pushes under a shared lock, and the unload
 * handler invokes the entries under that same lock, newest first as Stack enumeration goes.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace RuntimeSupport
{
    internal class ModuleUninitializer : Stack
    {
        // Fields
        private static object @lock = new object();
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        // Methods
        [SecurityCritical]
        static ModuleUninitializer()
        {
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(@lock, ref lockTaken);
                // PrepareDelegate readies the handler for a constrained execution region, so it
                // can run during unload without first being prepared then.
                RuntimeHelpers.PrepareDelegate(handler);
                Push(handler);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }

        [PrePrepareMethod, SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(@lock, ref lockTaken);
                foreach (EventHandler handler in this)
                {
                    // A handler that throws stops the loop and leaves later handlers uncalled; the
                    // finally still releases the lock.
                    handler(source, arguments);
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }
    }
}
