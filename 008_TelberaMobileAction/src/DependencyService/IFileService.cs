/*
 * Gives shared code platform file access through paths, streams for saving, loading and creating,
 * existence checks, deletion, directory handling, write times, and async pickers that return
 * attachments or audio results.
 */
using Telbera.MobileAction.Models;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Telbera.MobileAction.DependencyService
{
    /// <summary>
    /// This interface supplies the native feature for working with files.
    /// </summary>
    public interface IFileService
    {
        string DocumentsPath { get; }

        string GetDatabasePath(string databaseName);

        void Save(string filePath, Stream stream);

        Stream Load(string filePath);

        Stream Create(string filePath);

        /// <summary>
        /// The result comes back as one byte array, so a whole converted video sits in memory at
        /// once.
        /// </summary>
        byte[] ConvertVideo(string filePath);

        void Open(string filePath);

        bool Exists(string filePath);

        void Delete(string filePath);

        /// <summary>
        /// DeleteDirectory and CreateDirectory take directory paths, while the members above take
        /// file paths.
        /// </summary>
        void DeleteDirectory(string path);

        void CreateDirectory(string path);

        DateTime GetLastWriteTime(string filePath);

        Task<AudioRecorderResult> OpenAudioRecorder();

        Task<Attachment> OpenFilePicker();
    }
}
