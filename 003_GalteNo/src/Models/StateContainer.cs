/*
 * Holds shared UI state, a counter and a dark-mode flag, and raises StateChanged on every set so
 * subscribers can react.
 */
namespace GalteNo.Models
{
    public class StateContainer
    {
        /// <summary>
        /// The nullable backing fields read as 0 and false until they are first set.
        /// </summary>
        private int? _count;
        public int Counter
        {
            get { return _count.GetValueOrDefault(); }
            set
            {
                _count = value;
                // This is raised even when the new value equals the old one.
                NotifyStateChanged();
            }
        }

        private bool? _isDarkMode;

        public bool IsDarkMode
        {
            get { return _isDarkMode.GetValueOrDefault(); }
            set
            {
                _isDarkMode = value;
                NotifyStateChanged();
            }
        }

        public event Action? StateChanged;

        private void NotifyStateChanged() => StateChanged?.Invoke();
    }
}
