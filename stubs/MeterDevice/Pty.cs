// Part of the MeterDevice stand-in (a test helper that plays the meter). NOT part of the program.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MeterDevice
{
    /// <summary>
    /// A raw pseudo-terminal whose slave is linked at a serial-port name such as /dev/ttyACM0.
    /// One slave fd stays open here for the pty's whole life, so the master never sees EIO or a
    /// hangup while the program opens and closes the port.
    /// </summary>
    sealed class Pty : IDisposable
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
        const short POLLIN = 1, POLLOUT = 4;
        const int EINTR = 4, EAGAIN = 11;

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd { public int fd; public short events; public short revents; }

        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int ptsname_r(int fd, byte[] buf, UIntPtr len);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, UIntPtr n);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, UIntPtr n);
        [DllImport("libc", SetLastError = true)] static extern int poll([In, Out] PollFd[] fds, UIntPtr n, int timeoutMs);
        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);
        [DllImport("libc", SetLastError = true)] static extern int unlink(string path);
        [DllImport("libc", SetLastError = true)] static extern IntPtr readlink(string path, byte[] buf, UIntPtr n);

        int master = -1, slave = -1;
        readonly string slaveName, link;
        byte[] pending = new byte[0];   // bytes not yet taken by the pty (it was full)

        public Pty(string linkPath)
        {
            link = linkPath;
            master = Check(posix_openpt(O_RDWR | O_NOCTTY | O_NONBLOCK), "posix_openpt");
            Check(grantpt(master), "grantpt");
            Check(unlockpt(master), "unlockpt");
            var name = new byte[128];
            if (ptsname_r(master, name, (UIntPtr)name.Length) != 0) throw Fail("ptsname_r");
            slaveName = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
            slave = Check(open(slaveName, O_RDWR | O_NOCTTY), "open " + slaveName);
            MakeRaw();
            // A link left by a run that was killed is replaced; a link to a pty still in use
            // (another stand-in on the same name) and anything that is not a link are kept.
            string old = ReadLink(link);
            if (old != null && old != slaveName && System.IO.File.Exists(old))
                throw new Exception(link + " already points to " + old + ", which is in use; stop that stand-in or choose another --port");
            if (old != null) unlink(link);
            else if (System.IO.File.Exists(link) || System.IO.Directory.Exists(link))
                throw new Exception(link + " exists and is not a symbolic link; choose another --port");
            Check(symlink(slaveName, link), "symlink " + link + " -> " + slaveName);
        }

        public string SlaveName { get { return slaveName; } }

        /// <summary>Raw mode (no echo, no CR/LF mapping, no XON/XOFF, 8 bits) on the pty.</summary>
        public void MakeRaw()
        {
            var t = new byte[256];  // struct termios is 60 bytes on glibc; room to spare
            Check(tcgetattr(slave, t), "tcgetattr");
            cfmakeraw(t);
            Check(tcsetattr(slave, 0, t), "tcsetattr");
        }

        /// <summary>Waits up to timeoutMs for input (or for room, while output is pending), then
        /// returns what was read, possibly nothing.</summary>
        public byte[] Poll(int timeoutMs)
        {
            var fds = new[] { new PollFd { fd = master, events = (short)(POLLIN | (pending.Length > 0 ? POLLOUT : 0)) } };
            if (poll(fds, (UIntPtr)1, timeoutMs) < 0 && Marshal.GetLastWin32Error() != EINTR) throw Fail("poll");
            Flush();
            if ((fds[0].revents & POLLIN) == 0) return new byte[0];
            var buf = new byte[4096];
            long n = (long)read(master, buf, (UIntPtr)buf.Length);
            if (n < 0)
            {
                int e = Marshal.GetLastWin32Error();
                if (e == EAGAIN || e == EINTR) return new byte[0];
                throw Fail("read");
            }
            Array.Resize(ref buf, (int)n);
            return buf;
        }

        /// <summary>Queues bytes for the program and writes as many as the pty takes now.</summary>
        public void Send(byte[] data)
        {
            var all = new byte[pending.Length + data.Length];
            Buffer.BlockCopy(pending, 0, all, 0, pending.Length);
            Buffer.BlockCopy(data, 0, all, pending.Length, data.Length);
            pending = all;
            Flush();
        }

        /// <summary>Forgets queued bytes that the pty has not taken yet.</summary>
        public void DropPending() { pending = new byte[0]; }

        void Flush()
        {
            while (pending.Length > 0)
            {
                long n = (long)write(master, pending, (UIntPtr)pending.Length);
                if (n < 0)
                {
                    int e = Marshal.GetLastWin32Error();
                    if (e == EAGAIN || e == EINTR) return;
                    throw Fail("write");
                }
                var rest = new byte[pending.Length - n];
                Buffer.BlockCopy(pending, (int)n, rest, 0, rest.Length);
                pending = rest;
            }
        }

        /// <summary>Removes the link (if it still points at this pty) and closes both ends; a
        /// program that has the port open then gets I/O errors, as with an unplugged device.</summary>
        public void Dispose()
        {
            if (ReadLink(link) == slaveName) unlink(link);
            if (slave >= 0) close(slave);
            if (master >= 0) close(master);
            slave = master = -1;
        }

        static string ReadLink(string path)
        {
            var buf = new byte[512];
            long n = (long)readlink(path, buf, (UIntPtr)buf.Length);
            return n < 0 ? null : Encoding.ASCII.GetString(buf, 0, (int)n);
        }

        static int Check(int rc, string what)
        {
            if (rc < 0) throw Fail(what);
            return rc;
        }

        static Exception Fail(string what)
        {
            return new Exception(what + " failed, errno " + Marshal.GetLastWin32Error());
        }
    }
}
