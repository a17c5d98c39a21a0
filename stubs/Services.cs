// Stand-ins for the maker's native core link, device screen recording and share sheet, and the
// sign-in services (none of them is here). Each prints what it is asked to do.
using System;

public static class FatAppTrunkInterface
{
    public static void clientAwake() { Console.WriteLine("[FatAppTrunk] clientAwake"); }
    public static void clientPause(bool paused) { Console.WriteLine("[FatAppTrunk] clientPause " + paused); }
    public static void clientDestroy() { Console.WriteLine("[FatAppTrunk] clientDestroy"); }
}

// The platform's game-centre sign-in: it signs the player in at once.
public class cGameCenterManager
{
    static cGameCenterManager ms_Instance = new cGameCenterManager();

    public static cGameCenterManager GetInstance() { return ms_Instance; }

    public void Authenticate()
    {
        Console.WriteLine("[GameCenter] authenticate");
        ElneRex.FFSocial.cNativeSocial.Agent.m_bLoggedIn = true;
    }
}

namespace ElneRex
{
    // Device services: screen recording is available and records only between start and stop.
    public class FatApp
    {
        internal static FatApp ms_Instance = new FatApp();
        bool m_bRecording;

        public static FatApp GetInstance() { return ms_Instance; }

        public bool IsReplayKitAvailable() { return true; }
        public bool IsReplayKitRecording() { return m_bRecording; }
        public void ReplayKitStartRecording() { m_bRecording = true; }

        public void ReplayKitStopRecording()
        {
            Console.WriteLine("[FatApp] stop recording");
            m_bRecording = false;
        }

        public void ShareImage(string path)
        {
            Console.WriteLine("[FatApp] share " + path);
        }
    }
}

namespace ElneRex.FFSocial
{
    // The sign-in service: logged out until log-in, never busy.
    public class cNativeSocial
    {
        public static cNativeSocial Agent = new cNativeSocial();
        internal bool m_bLoggedIn;

        public bool IsLoggedIn() { return m_bLoggedIn; }
        public bool IsBusy() { return false; }

        public void DoLogInButtonAction()
        {
            Console.WriteLine("[NativeSocial] log in");
            m_bLoggedIn = true;
        }

        public void DoLogOutButtonAction()
        {
            Console.WriteLine("[NativeSocial] log out");
            m_bLoggedIn = false;
        }

        public void ShowAchievements() { Console.WriteLine("[NativeSocial] show achievements"); }
        public void ShowLeaderboard(string leaderboard) { Console.WriteLine("[NativeSocial] show leaderboard " + leaderboard); }
    }
}
