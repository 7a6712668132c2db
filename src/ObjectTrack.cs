/*
 * Keeps per-type counts of object creations, disposals and finalizations in a lazily created
 * singleton, so that objects still alive or reclaimed by the finalizer can be reported. Created
 * registers a type the first time it is seen and bumps its counters. Disposed and Finalized lower
 * the live count, and Dump writes each type whose record is unbalanced to Trace. The four public
 * entry points are compiled away unless DEBUG is defined at the call site, and each runs under a
 * lock on the type.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{

#pragma warning disable 1591

    /// <summary>
    /// Summary description for ObjectTrack.
    /// </summary>
	public class ObjectTrack
	{
		private static ObjectTrack m_instance;
		private Dictionary<System.Type, TrackInfo> m_objects;
		private ObjectTrack ()
		{
			m_objects = new Dictionary<System.Type, TrackInfo>();
		}
		~ObjectTrack()
		{
		}

		// Called on object creation
        [Conditional("DEBUG")]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void Created (object obj)
		{
			CheckInstance();
			System.Type typ = obj.GetType();
			TrackInfo info;
			// The first Created call for a type adds its record. Disposed and Finalized index the
			// dictionary directly, so they need a prior Created for the same runtime type, or the
			// lookup throws.
			if(m_instance.m_objects.ContainsKey(typ))
				info = m_instance.m_objects[typ];
			else
			{
				info = new TrackInfo();
				m_instance.m_objects.Add(typ, info);
			}
			info.Created();
		}
		// Called by Dispose method on exit
        [Conditional("DEBUG")]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void Disposed (object obj)
		{
			CheckInstance();
			System.Type typ = obj.GetType();
			m_instance.m_objects[typ].Disposed();
		}
		// Called by Finalize method on exit
        [Conditional("DEBUG")]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void Finalized (object obj)
		{
			CheckInstance();
			System.Type typ = obj.GetType();
			m_instance.m_objects[typ].Finalized();
		}
		// Called at the end of the program
        [Conditional("DEBUG")]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void Dump()
		{
			if(m_instance == null) return;

			foreach(KeyValuePair<System.Type, TrackInfo> pair in m_instance.m_objects)
			{
				TrackInfo info = pair.Value;
				// A type is reported when its live count is nonzero or any instance was finalized.
				// For example, created 3, disposed 2 and finalized 1 gives extant 0 but is still
				// printed.
				if( !info.OK )
				{
					int created = info.NumCreated;
					int extant = info.NumInstance;
					Trace.WriteLine(pair.Key.FullName + ": created " + created + ", extant " + extant);
				}
			}
		}

		private static void CheckInstance()
		{
			if(m_instance == null)
				m_instance = new ObjectTrack();
		}

		private class TrackInfo
		{
			private int m_instance;	// number of live instances
			private int m_created;
			private int m_disposed;
			private int m_finalized;

			internal TrackInfo()
			{}

			internal bool OK
			{
				get {return (m_instance == 0  && 0 == m_finalized);}
			}

			internal void Created()
			{
				m_created++;
				m_instance++;}

			internal void Disposed()
			{
				m_disposed++;
				m_instance--;
			}

			internal void Finalized()
			{
				m_finalized++;
				m_instance--;
			}

			internal int NumCreated
			{
				get {return m_created;}
			}

			internal int NumInstance
			{
				get {return m_instance;}
			}

			internal int NumDisposed
			{
				get {return m_disposed;}
			}

			internal int NumFinalized
			{
				get {return m_finalized;}
			}
		}
	}

#pragma warning restore 1591

}
