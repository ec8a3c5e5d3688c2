using System;
using System.IO;
using System.Text;

namespace CoolCursorsSetup
{
    // Writes a Windows shortcut (.lnk) in the documented Shell Link binary format (MS-SHLLINK) without the shell's
    // COM objects: the 76-byte header, a LinkInfo with the target's local path, the string data (comment,
    // relative path, working folder, arguments, icon) and the terminal block. No item ID list is written;
    // Windows finds the target from the LinkInfo path, or from the relative path when that fails.
    internal static class ShellLink
    {
        private static readonly Guid LinkClsid = new Guid("00021401-0000-0000-C000-000000000046");
        private const uint HasLinkInfo = 0x2, HasName = 0x4, HasRelativePath = 0x8, HasWorkingDir = 0x10,
                           HasArguments = 0x20, HasIconLocation = 0x40, IsUnicode = 0x80;
        private const uint FileAttributeArchive = 0x20;
        private const int ShowNormal = 1, DriveFixed = 3;

        public static void Write(string lnk, string target, string workingDir, string arguments, string comment)
        {
            target = Path.GetFullPath(target);
            string rel = RelativePath(Path.GetDirectoryName(Path.GetFullPath(lnk)), target);
            uint flags = HasLinkInfo | IsUnicode | HasIconLocation;
            if (!string.IsNullOrEmpty(comment)) flags |= HasName;
            if (rel != null) flags |= HasRelativePath;
            if (!string.IsNullOrEmpty(workingDir)) flags |= HasWorkingDir;
            if (!string.IsNullOrEmpty(arguments)) flags |= HasArguments;
            FileInfo fi = new FileInfo(target);

            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                // ShellLinkHeader: size, CLSID, flags, attributes, three FILETIMEs, size, icon index,
                // show command, hotkey and 10 reserved bytes.
                w.Write(0x4C);
                w.Write(LinkClsid.ToByteArray());
                w.Write(flags);
                w.Write(FileAttributeArchive);
                w.Write(fi.Exists ? fi.CreationTimeUtc.ToFileTimeUtc() : 0L);
                w.Write(fi.Exists ? fi.LastAccessTimeUtc.ToFileTimeUtc() : 0L);
                w.Write(fi.Exists ? fi.LastWriteTimeUtc.ToFileTimeUtc() : 0L);
                w.Write(fi.Exists ? (uint)Math.Min(fi.Length, uint.MaxValue) : 0u);
                w.Write(0);
                w.Write(ShowNormal);
                w.Write((ushort)0);
                w.Write((ushort)0);
                w.Write(0);
                w.Write(0);

                WriteLinkInfo(w, target);

                // StringData, in the order the format fixes; each is a character count and UTF-16
                // text without a terminator.
                if ((flags & HasName) != 0) WriteString(w, comment);
                if ((flags & HasRelativePath) != 0) WriteString(w, rel);
                if ((flags & HasWorkingDir) != 0) WriteString(w, workingDir);
                if ((flags & HasArguments) != 0) WriteString(w, arguments);
                WriteString(w, target);

                // No extra data blocks: the terminal block is a zero size.
                w.Write(0);
                w.Flush();
                File.WriteAllBytes(lnk, ms.ToArray());
            }
        }

        private static void WriteLinkInfo(BinaryWriter w, string path)
        {
            // The local base path is given twice, in the ANSI code page and in UTF-16 (the header's
            // optional offsets, so names outside the code page survive). The common path suffix is
            // empty and the volume has no label.
            byte[] ansi = Encoding.Default.GetBytes(path + "\0");
            byte[] uni = Encoding.Unicode.GetBytes(path + "\0");
            const int headerSize = 0x24, volumeSize = 17;
            int volumeOffset = headerSize;
            int baseOffset = volumeOffset + volumeSize;
            int suffixOffset = baseOffset + ansi.Length;
            int baseOffsetUnicode = suffixOffset + 1;
            int suffixOffsetUnicode = baseOffsetUnicode + uni.Length;
            int size = suffixOffsetUnicode + 2;

            w.Write(size);
            w.Write(headerSize);
            w.Write(1); // VolumeIDAndLocalBasePath
            w.Write(volumeOffset);
            w.Write(baseOffset);
            w.Write(0); // no CommonNetworkRelativeLink
            w.Write(suffixOffset);
            w.Write(baseOffsetUnicode);
            w.Write(suffixOffsetUnicode);
            // VolumeID: size, drive type, serial number, label offset, then the empty label.
            w.Write(volumeSize);
            w.Write(DriveFixed);
            w.Write(0);
            w.Write(0x10);
            w.Write((byte)0);
            w.Write(ansi);
            w.Write((byte)0);
            w.Write(uni);
            w.Write((ushort)0);
        }

        private static void WriteString(BinaryWriter w, string s)
        {
            w.Write((ushort)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        /// <summary>
        /// The target's path from the shortcut's folder, like "..\AppData\Local\Programs\Cool
        /// Cursors\Cool Cursors.exe", or null when the two share no root (another drive).
        /// </summary>
        internal static string RelativePath(string fromDir, string target)
        {
            char[] seps = { '\\', '/' };
            string[] a = fromDir.TrimEnd(seps).Split(seps), b = target.Split(seps);
            int n = 0;
            while (n < a.Length && n < b.Length - 1 && string.Equals(a[n], b[n], StringComparison.OrdinalIgnoreCase)) n++;
            if (n == 0) return null;
            string sep = Path.DirectorySeparatorChar.ToString();
            StringBuilder sb = new StringBuilder();
            if (n == a.Length) sb.Append("." + sep);
            for (int i = n; i < a.Length; i++) sb.Append(".." + sep);
            sb.Append(string.Join(sep, b, n, b.Length - n));
            return sb.ToString();
        }
    }
}
