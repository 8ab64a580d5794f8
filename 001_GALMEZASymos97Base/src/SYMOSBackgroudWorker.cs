/*
 * Declares a BackgroundWorker subclass that adds no members, and WorkerState, an immutable holder
 * for a minimum, a maximum and a text that are set once in its constructor.
 */
using System.ComponentModel;

namespace GALMEZA.Symos97.Base
{
    public class SYMOSBackgroudWorker:BackgroundWorker
    {
    }


    public class WorkerState
    {
        private readonly int _Minimum;
        private readonly int _Maximum;
        private readonly string _Text;

        public WorkerState(int minimum, int maximum, string text)
        {
            this._Minimum = minimum;
            this._Maximum = maximum;
            this._Text = text;
        }

        public int Maximum { get { return _Maximum; } }
        public string Text { get { return _Text; } }
        public int Minimum { get { return _Minimum; } }
    }
}
