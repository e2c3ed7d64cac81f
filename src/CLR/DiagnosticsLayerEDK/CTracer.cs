using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DIAGNOSTICS
{
    /// <summary>
    /// Thin wrapper over TraceSource. If the source cannot be created, every method here silently
    /// does nothing.
    /// </summary>
    public class CTracer : IDisposable
    {
        private TraceSource m_traceSource;

        // Instancja klasy
        public static CTracer m_Tracer = null;


        // Kontruktor - tworzy instancję klasy
#pragma warning disable CA1062 // Walidacja argumentów metod publicznych
        public CTracer(string strTraceSource)
#pragma warning restore CA1062 // Walidacja argumentów metod publicznych
        {
            // A construction failure is swallowed and leaves m_traceSource null, which every other
            // method checks before use.
            try
            {
                m_traceSource = new TraceSource(strTraceSource);
            }
            catch (Exception)
            { 
                // Nie udalo się utworzyć TraceSource'a
            }
        }

        // Metoda Dispose - uwalnia zasoby
        protected virtual void Dispose(bool disposing)
        {
            IDisposable idTraceSource;     // Tymczasowa szybka konwersja na interface

            if (disposing && m_traceSource != null)
            {
                // The as-cast gives null when the object does not implement IDisposable, and then
                // nothing is disposed.
                idTraceSource = m_traceSource as IDisposable;

                if (idTraceSource != null)
                    idTraceSource.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        // Metoda SetListener - podmienia listener o zadanej nazwie na zapisujący do pliku
        public void SetListener(string strListenerName, string strListenerFile)
        {
            if (m_traceSource == null)
                return;

            // The indexer returns null when no listener has this name, and then nothing changes,
            // so this method only replaces a listener and never adds one.
            TraceListener oldListener = m_traceSource.Listeners[strListenerName];

            // Jezeli znaleziono - drugi dokłada, a starego wyrzuca w cholerę
            if (oldListener != null)
            {
                m_traceSource.Listeners.Remove(oldListener);
                TraceListener newListener = new TextWriterTraceListener(strListenerFile);

                // Kopiuje parametry starego listenera
                newListener.Filter = oldListener.Filter;
                newListener.IndentLevel = oldListener.IndentLevel;
                newListener.IndentSize = oldListener.IndentSize;
                // The new listener takes over the old name, so a later call with the same name
                // finds it and replaces it again.
                newListener.Name = oldListener.Name;
                newListener.TraceOutputOptions = oldListener.TraceOutputOptions;

                m_traceSource.Listeners.Add(newListener);
            }
        }


        //----------------------- WERSJA OGÓLNA -----------------------

        // Metoda TraceEvent - zapisuje ślady w TraceSource'ie
        public void TraceEvent(TraceEventType eventType, int id, string message)
        {
            if (m_traceSource != null)
                m_traceSource.TraceEvent(eventType, id, message);
        }


        //----------------------- WERSJA SUPER-UPROSZCZONA -----------------------

        #region

        // Metoda TraceInfo - zapisuje INFORMACJE
        public void TraceInfo(string message)
        {
            if (m_traceSource != null)
                m_traceSource.TraceEvent(TraceEventType.Information, 0, message);
        }


        // Metoda TraceWarning - zapisuje OSTRZEŻENIA
        public void TraceWarning(string strWarning)
        {
            if (m_traceSource != null)
                m_traceSource.TraceEvent(TraceEventType.Warning, 0, strWarning);
        }


        // Metoda TraceError - zapisuje BŁĘDY
        public void TraceError(string strError)
        {
            if (m_traceSource != null)
                m_traceSource.TraceEvent(TraceEventType.Error, 0, strError);
        }


        // Metoda TraceCritical - zapisuje BŁĘDY KRYTYCZNE
        public void TraceCritical(string strCritical)
        {
            if (m_traceSource != null)
                m_traceSource.TraceEvent(TraceEventType.Critical, 0, strCritical);
        }

        #endregion


        // Statyczna metoda do inicjalizowania trace'a :)
        public static void Initialize(string strTracer)
        {
            // Each call replaces the shared m_Tracer, and any previous instance is not disposed
            // here.
            CTracer.m_Tracer = new CTracer(strTracer);
        }

    }

	}
