using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using UnityEngine;
using Xunit;

// The tests share the game's singletons and the native stand-ins, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the host's scene, runs its commands and reads what the game and the stand-ins print.
public static class Scene
{
    // A fresh scene, run until the title page is shown and its buttons are live.
    public static cMasterManager Start()
    {
        Host.BuildScene();
        Run("frame 2");
        return cMasterManager.GetInstance();
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Execute(line);
        }
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    // Everything written to standard output while the lines run: the game's and the host's prints
    // and the native stand-ins', in the order they were written.
    public static string Output(params string[] lines)
    {
        return Output(() => Run(lines));
    }

    public static string Output(Action action)
    {
        // The console is opened before standard output is redirected, or it would hold the pipe open.
        TextWriter l_Console = Console.Out;
        int[] l_Pipe = new int[2];
        pipe(l_Pipe);
        int l_nSaved = dup(1);
        dup2(l_Pipe[1], 1);
        close(l_Pipe[1]);
        Console.SetOut(new StreamWriter(new FileStream(new SafeFileHandle(1, false), FileAccess.Write, 1)) { AutoFlush = true });
        StreamReader l_Reader = new StreamReader(new FileStream(new SafeFileHandle(l_Pipe[0], true), FileAccess.Read, 1));
        var l_Text = System.Threading.Tasks.Task.Run(() => l_Reader.ReadToEnd());
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(l_Console);
            dup2(l_nSaved, 1);
            close(l_nSaved);
        }
        Assert.True(l_Text.Wait(30000), "standard output was held open");
        return l_Text.Result;
    }

    [DllImport("libc", SetLastError = true)] static extern int pipe(int[] fds);
    [DllImport("libc")] static extern int dup(int fd);
    [DllImport("libc")] static extern int dup2(int fd, int fd2);
    [DllImport("libc")] static extern int close(int fd);
}
