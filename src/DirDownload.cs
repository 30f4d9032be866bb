using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using Calleno.OpenCNC;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// Copies a remote folder tree one file at a time, waiting for each transfer to finish before
    /// starting the next.
    /// </summary>
    public class DirDownload
    {
        public DirDownload()
        {
            m_downloadDone = new ManualResetEvent( false );
            m_fileDownload = new OcApiTCP.FileDownload();
            m_fileDownload.EventStopped += new OcApiTCP.FileTransferStoppedEventHandler(fileDownloadDone);
        }

        public bool Start(string szLocalDirPath, string szDestDirPath)
        {
            string szAllFilesList = "";
            if (!BridgeAPI.CBridgeAPI.TCPGetAllFileList(szDestDirPath, ref szAllFilesList))
            {
                return false;
            }

            List<string> fileList = separatePath(szAllFilesList);

            foreach(string filePath in fileList)
            {
                // Each listed path is assumed to begin with szDestDirPath; the remainder is
                // appended to the local folder.
                string szSubDestPath = filePath.Substring( szDestDirPath.Length );
                // Entries with a ".." segment are skipped so nothing is written outside the local
                // folder.
                if (hasParentSegment( szSubDestPath ))
                {
                    continue;
                }
                string szSubLocalpath = szLocalDirPath + szSubDestPath;

                string szDirPath = Path.GetDirectoryName(szSubLocalpath);
                if (!Directory.Exists( szDirPath ) )
                {
                    Directory.CreateDirectory( szDirPath );
                }

                // The event is reset before each start so the wait below blocks until this file's
                // stopped event fires, whatever its error code.
                m_downloadDone.Reset();
                m_fileDownload.Start(szSubLocalpath, filePath );
                m_downloadDone.WaitOne();
            }

            return true;
        }

        private static bool hasParentSegment( string szPath )
        {
            foreach (string szSegment in szPath.Split( '\\', '/' ))
            {
                if (szSegment.Trim() == "..")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Expects a list where every entry, including the last, ends with ';'. An empty string or
        /// a missing trailing ';' makes Substring throw.
        /// </summary>
        private List<string> separatePath( string szAllFilesList )
        {
            List<string> fileList = new List<string>();

            while(true)
            {
                Int32 nSeparateIndex= szAllFilesList.IndexOf( ';' );
                fileList.Add( szAllFilesList.Substring(0, nSeparateIndex) );

                if( nSeparateIndex +1 == szAllFilesList.Length)
                {
                    break;
                }

                szAllFilesList = szAllFilesList.Substring(nSeparateIndex + 1);
            }
            return fileList;
        }

        void fileDownloadDone( OcApiTCP.TErrorCode ErrorNO )
        {
            m_downloadDone.Set();
        }

        private ManualResetEvent                m_downloadDone;
        private OcApiTCP.FileDownload           m_fileDownload;

    }
}
