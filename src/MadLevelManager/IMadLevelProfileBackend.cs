/*
 * Contract for a profile store: start, load and save named profiles, flush, edit-mode check.
 */
namespace MadLevelManager {
    public interface IMadLevelProfileBackend {
        void Start();
        string LoadProfile(string profileName);
        void SaveProfile(string profileName, string value);
        void Flush();
        bool CanWorkInEditMode();
    }
}
