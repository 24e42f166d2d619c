/*
 * Captures microphone audio as 16 kHz, 16-bit mono PCM through the Windows waveIn API and detects
 * when speech ends. StartRecording opens the default device, queues four 100 ms unmanaged buffers
 * and starts a worker that copies filled buffers into a MemoryStream, requeues them and compares
 * each buffer's peak to a threshold learned from the first three. Once speech is heard and 1100 ms
 * pass without a loud buffer, OnSpeechSilenceDetected fires once on the thread pool. StopRecording
 * collects remaining buffers and returns a WAV file; CancelRecording discards the audio;
 * _stateLock orders both against each other and the worker's writes.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LORBETOR._4
{
    /// <summary>
    /// Holds at most one device handle, four header/data buffer pairs and one wait event at a time;
    /// CleanupResources releases them all, and Dispose goes through CancelRecording.
    /// </summary>
    public class AudioRecorder : IDisposable
    {
        // Windows MME (winmm.dll) P/Invoke Tanımlamaları
        [DllImport("winmm.dll", SetLastError = true)]
        private static extern int waveInOpen(out IntPtr phwi, int uDeviceID, ref WAVEFORMATEX lpFormat, IntPtr dwCallback, IntPtr dwInstance, int fdwOpen);

        /// <summary>
        /// Buffers must be prepared before they are queued with waveInAddBuffer and unprepared
        /// before their memory is freed; CleanupResources keeps that order.
        /// </summary>
        [DllImport("winmm.dll", SetLastError = true)]
        private static extern int waveInPrepareHeader(IntPtr hwi, IntPtr pwh, int cbwh);

        [DllImport("winmm.dll", SetLastError = true)]
        private static extern int waveInUnprepareHeader(IntPtr hwi, IntPtr pwh, int cbwh);

        [DllImport("winmm.dll", SetLastError = true)]
        private static extern int waveInAddBuffer(IntPtr hwi, IntPtr pwh, int cbwh);

        [DllImport("winmm.dll", SetLastError = true)]
        private static extern int waveInStart(IntPtr hwi);

        [DllImport("winmm.dll", SetLastError = true)]
        private static extern int waveInStop(IntPtr hwi);

        /// <summary>
        /// Reset stops input and returns every still-queued buffer marked done with its recorded
        /// byte count, which is what lets StopRecording collect the partly filled last buffer.
        /// </summary>
        [DllImport("winmm.dll", SetLastError = true)]
        private static extern int waveInReset(IntPtr hwi);

        [DllImport("winmm.dll", SetLastError = true)]
        private static extern int waveInClose(IntPtr hwi);

        /// <summary>
        /// WAVE_MAPPER lets Windows pick the default recording device.
        /// </summary>
        private const int WAVE_MAPPER = -1;
        /// <summary>
        /// With CALLBACK_EVENT the driver signals the event handle passed to waveInOpen whenever a
        /// buffer completes, instead of calling a function.
        /// </summary>
        private const int CALLBACK_EVENT = 0x00050000;
        /// <summary>
        /// Set by the driver in a header's dwFlags when a buffer has been filled and handed back;
        /// the code clears it before requeueing so the same data is not read twice.
        /// </summary>
        private const uint WHDR_DONE = 0x00000001;
        private const uint WHDR_PREPARED = 0x00000002;

        // Bellek yapıları (LayoutKind.Sequential zorunludur)
        [StructLayout(LayoutKind.Sequential)]
        public struct WAVEFORMATEX
        {
            /// <summary>
            /// Field order and sizes mirror the native structure, since it is passed by reference
            /// to waveInOpen.
            /// </summary>
            public ushort wFormatTag;
            public ushort nChannels;
            public uint nSamplesPerSec;
            public uint nAvgBytesPerSec;
            public ushort nBlockAlign;
            public ushort wBitsPerSample;
            public ushort cbSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WAVEHDR
        {
            /// <summary>
            /// Each header lives in its own unmanaged block; the code copies it out with
            /// PtrToStructure and writes changes back with StructureToPtr, so editing a local copy
            /// alone changes nothing the driver sees.
            /// </summary>
            public IntPtr lpData;
            public uint dwBufferLength;
            public uint dwBytesRecorded;
            public IntPtr dwUser;
            public uint dwFlags;
            public uint dwLoops;
            public IntPtr lpNext;
            public IntPtr reserved;
        }

        /// <summary>
        /// Zero means no open device; cleanup and the worker's requeue step both test for it.
        /// </summary>
        private IntPtr _hWaveIn = IntPtr.Zero;
        private System.Threading.AutoResetEvent _waitEvent;
        private Thread _workerThread;
        private MemoryStream _audioStream;
        /// <summary>
        /// Read by the worker loop on every pass; clearing it is how Stop and Cancel end the loop.
        /// </summary>
        private volatile bool _isRecording;
        private volatile bool _hasSpoken; // Kullanıcının konuşup konuşmadığını (Tıklama/Hişirtı koruması) takip eder
        private volatile bool _silenceFired; // Çift tetikleyici korumasına (re-entrancy) karşı guard

        /// <summary>
        /// Held for the whole of Start, Stop and Cancel, and by the worker only while appending a
        /// buffer to the stream.
        /// </summary>
        private readonly object _stateLock = new object(); // Kayıt başlat/durdur/iptal race condition guard'ı
        /// <summary>
        /// MinValue means no speech yet in this take; the worker sets it each time a buffer reaches
        /// the threshold.
        /// </summary>
        private DateTime _lastSpeechTime = DateTime.MinValue; // UI recalibration'dan immun zaman damgası

        // Dikişsiz Halka Tampon Bellek (Ring Buffer)
        private const int BUFFER_COUNT = 4;
        /// <summary>
        /// Four buffers of 100 ms each give the driver up to 400 ms of queued capture before the
        /// worker must hand one back.
        /// </summary>
        private const int BUFFER_SIZE = 3200; // 100ms ses verisi (16000 Hz x 2 bayt x 0.1 sn)
        private IntPtr[] _headerPtrs;
        private IntPtr[] _dataPtrs;
        /// <summary>
        /// Used only by StopRecording's final sweep, which starts from this index. Example: after
        /// the worker writes buffer 2 it becomes 3, so the sweep checks 3, 0, 1, 2.
        /// </summary>
        private int _nextBufferIndex; // Akışa yazılan son tamponun ardından gelen indeks

        // Sessizlik bitişi eventi
        public event Action OnSpeechSilenceDetected;

        public bool IsRecording => _isRecording;
        public bool HasSpeech => _hasSpoken;

        /// <summary>
        /// Returns false with no side effects when already recording, and false after freeing
        /// everything when the device cannot be opened or started; true means the worker thread is
        /// running.
        /// </summary>
        public bool StartRecording()
        {
            lock (_stateLock)
            {
                if (_isRecording) return false;

                try
                {
                    // Per-take state is reset before opening the device so nothing from a previous
                    // recording carries into detection or the silence event.
                    _audioStream = new MemoryStream();
                    _hasSpoken = false;
                    _silenceFired = false;
                    _lastSpeechTime = DateTime.MinValue;
                    _nextBufferIndex = 0;

                    // Block align is 1 channel × 2 bytes = 2 and the byte rate is 16000 × 2 =
                    // 32000, the same arithmetic behind BUFFER_SIZE's 100 ms.
                    WAVEFORMATEX wfx = new WAVEFORMATEX
                    {
                        wFormatTag = 1, // PCM
                        nChannels = 1, // Mono
                        nSamplesPerSec = 16000, // Whisper optimal frekansı
                        wBitsPerSample = 16,
                        nBlockAlign = 2,
                        nAvgBytesPerSec = 32000,
                        cbSize = 0
                    };

                    // The driver signals this event's raw handle; the event is disposed only in
                    // CleanupResources, after the device is closed.
                    _waitEvent = new System.Threading.AutoResetEvent(false);

                    // Açık giriş cihazını (mikrofon) başlat
                    int res = waveInOpen(out _hWaveIn, WAVE_MAPPER, ref wfx, _waitEvent.SafeWaitHandle.DangerousGetHandle(), IntPtr.Zero, CALLBACK_EVENT);
                    // Either a non-zero result or a zero handle counts as failure.
                    if (res != 0 || _hWaveIn == IntPtr.Zero)
                    {
                        CleanupResources();
                        return false;
                    }

                    int hdrSize = Marshal.SizeOf<WAVEHDR>();
                    _headerPtrs = new IntPtr[BUFFER_COUNT];
                    _dataPtrs = new IntPtr[BUFFER_COUNT];

                    for (int i = 0; i < BUFFER_COUNT; i++)
                    {
                        // Unmanaged ses tamponu oluştur
                        _dataPtrs[i] = Marshal.AllocHGlobal(BUFFER_SIZE);

                        // Each header points at its own 3200-byte data block; dwFlags starts at
                        // zero so no buffer looks done before the driver fills it.
                        WAVEHDR hdr = new WAVEHDR
                        {
                            lpData = _dataPtrs[i],
                            dwBufferLength = (uint)BUFFER_SIZE,
                            dwBytesRecorded = 0,
                            dwUser = (IntPtr)i,
                            dwFlags = 0,
                            dwLoops = 0
                        };

                        // The header goes into unmanaged memory because the driver keeps using its
                        // address after these calls return.
                        _headerPtrs[i] = Marshal.AllocHGlobal(hdrSize);
                        Marshal.StructureToPtr(hdr, _headerPtrs[i], false);

                        // All four buffers are queued before waveInStart so capture can run into
                        // the next buffer while one is being read.
                        waveInPrepareHeader(_hWaveIn, _headerPtrs[i], hdrSize);
                        waveInAddBuffer(_hWaveIn, _headerPtrs[i], hdrSize);
                    }

                    // Kaydı başlat
                    if (waveInStart(_hWaveIn) != 0)
                    {
                        CleanupResources();
                        return false;
                    }

                    // The flag is set before the worker starts because the worker loop exits at
                    // once while it is false.
                    _isRecording = true;
                    _workerThread = new Thread(RecordingWorkerProc)
                    {
                        IsBackground = true,
                        Name = "VelrelorAudioVADThread"
                    };
                    _workerThread.Start();

                    return true;
                }
                catch
                {
                    CleanupResources();
                    _isRecording = false;
                    return false;
                }
            }

        }

        /// <summary>
        /// Runs until _isRecording is cleared: moves completed buffers into the stream, measures
        /// their loudness, raises the silence event at most once and hands each buffer back to the
        /// driver.
        /// </summary>
        private void RecordingWorkerProc()
        {
            int hdrSize = Marshal.SizeOf<WAVEHDR>();
            int bufferCount = BUFFER_COUNT;
            int noiseSamplesCount = 0;
            short maxNoiseLevel = 0;
            byte[] managedBuffer = new byte[BUFFER_SIZE];

            while (_isRecording)
            {
                // Wakes on the driver's signal or after 100 ms, whichever comes first, so a
                // completion is picked up by the next scan even if signals are merged.
                _waitEvent.WaitOne(100); // 100ms'de bir kontrol et

                if (!_isRecording) break;

                // All four headers are checked each pass because one signal can stand for several
                // completed buffers.
                for (int i = 0; i < bufferCount; i++)
                {
                    if (!_isRecording) break;

                    IntPtr hdrPtr = _headerPtrs[i];
                    if (hdrPtr == IntPtr.Zero) continue;

                    WAVEHDR hdr = Marshal.PtrToStructure<WAVEHDR>(hdrPtr);

                    // Eğer tampon doluysa (WHDR_DONE bayrağı aktifse)
                    if ((hdr.dwFlags & WHDR_DONE) != 0)
                    {
                        uint bytesRecorded = hdr.dwBytesRecorded;
                        if (bytesRecorded > 0 && hdr.lpData != IntPtr.Zero)
                        {
                            // Unmanaged ses verisini managed dizisine kopyala
                            Marshal.Copy(hdr.lpData, managedBuffer, 0, (int)bytesRecorded);

                            // 1. Veriyi kilit altında ses akışına yaz
                            lock (_stateLock)
                            {
                                if (_audioStream != null && _headerPtrs != null)
                                {
                                    _audioStream.Write(managedBuffer, 0, (int)bytesRecorded);
                                    // DONE is cleared inside the lock so StopRecording's sweep,
                                    // which also checks DONE under the lock, cannot append this
                                    // buffer a second time.
                                    hdr.dwFlags &= ~WHDR_DONE;
                                    Marshal.StructureToPtr(hdr, hdrPtr, false);
                                    _nextBufferIndex = (i + 1) % bufferCount;
                                }
                            }

                            // 2. Gelişmiş Ses Aktivitesi Saptama (Energy Threshold VAD)
                            short bufferPeak = 0;
                            for (int j = 0; j < bytesRecorded; j += 2) // 16-bit PCM (2 byte/sample) tarama
                            {
                                // The sample is widened to int before Math.Abs because the
                                // absolute value of -32768 does not fit in a short; the result is
                                // then capped at 32767.
                                short sample = (short)Math.Min(short.MaxValue, Math.Abs((int)BitConverter.ToInt16(managedBuffer, j)));
                                if (sample > bufferPeak) bufferPeak = sample;
                            }

                            if (noiseSamplesCount < 3) // İlk 300ms arka plan gürültü profilini çıkar
                            {
                                // This counts buffers that held data rather than elapsed time;
                                // three full buffers are about 300 ms.
                                noiseSamplesCount++;
                                if (bufferPeak > maxNoiseLevel) maxNoiseLevel = bufferPeak;
                            }
                            else
                            {
                                // Eşik değeri: Gürültü profilinin 100 üstü, en az 200 (altı sessiz)
                                short speechThreshold = (short)Math.Max(200, maxNoiseLevel + 100);

                                if (bufferPeak >= speechThreshold)
                                {
                                    // Only reaching the threshold updates the timestamp; quieter
                                    // buffers leave it alone, which is how the silence gap grows.
                                    _hasSpoken = true;
                                    _lastSpeechTime = DateTime.UtcNow; // UI thread'den immun
                                }
                            }
                        }

                        // Konuşma başladı VE thread-safe son sesin üzerinden 1100ms geçtiyse sessizlik algılandı
                        if (_hasSpoken && _lastSpeechTime != DateTime.MinValue && !_silenceFired)
                        {
                            // This check sits inside the DONE branch, so it runs only when a
                            // buffer completes, roughly every 100 ms. Example: last loud buffer at
                            // time t, then quiet ones; the event fires on the first completion at
                            // or after t + 1100 ms.
                            if ((DateTime.UtcNow - _lastSpeechTime).TotalMilliseconds >= 1100)
                            {
                                // Set before queuing so later buffers cannot raise the event
                                // again; only StartRecording clears it.
                                _silenceFired = true; // Re-entrancy guard

                                System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                                {
                                    // Handlers run on a thread-pool thread, not the UI thread, and
                                    // any exception they throw is discarded.
                                    try { OnSpeechSilenceDetected?.Invoke(); } catch { }
                                });
                            }
                        }

                        // Tamponu temizle ve hemen yeniden kuyruğa ekle (Dikişsiz kayıt için)
                        if (_isRecording && _hWaveIn != IntPtr.Zero)
                        {
                            // Requeueing is skipped once recording stops, so buffers returned by
                            // stop and reset keep their data for StopRecording's sweep.
                            hdr.dwFlags &= ~WHDR_DONE; // Bitti bayrağını kaldır
                            Marshal.StructureToPtr(hdr, hdrPtr, false);
                            waveInAddBuffer(_hWaveIn, hdrPtr, hdrSize);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends capture and returns the audio as a WAV byte array, or null when nothing was
        /// recording, when fewer than 1600 bytes were captured, or when any step throws.
        /// </summary>
        public byte[] StopRecording()
        {

            lock (_stateLock)
            {
                // A cleared flag with no stream means the take was already stopped or cancelled,
                // so a second call returns null.
                if (!_isRecording && _audioStream == null)
                    return null;

                _isRecording = false;

                try
                {
                    // The flag is cleared before signalling so the woken worker leaves its loop
                    // instead of scanning again.
                    _waitEvent?.Set(); // Döngüyü sonlandır

                    if (_hWaveIn != IntPtr.Zero)
                    {
                        // Stop and then reset: reset hands back the partly filled current buffer
                        // with its byte count, which the sweep below picks up.
                        waveInStop(_hWaveIn);
                        waveInReset(_hWaveIn);
                    }

                    if (_workerThread != null && _workerThread.IsAlive)
                    {
                        // The wait is bounded at 400 ms, and the thread field is cleared whether
                        // or not the worker finished.
                        _workerThread.Join(400);
                        _workerThread = null;
                    }

                    // Buffers returned by stop/reset that the worker has not copied yet hold the
                    // final audio, so they are appended before cleanup frees them.
                    if (_headerPtrs != null && _audioStream != null)
                    {
                        for (int n = 0; n < _headerPtrs.Length; n++)
                        {
                            // The sweep starts at the buffer after the last one the worker wrote
                            // and wraps around, so each of the four headers is checked once.
                            IntPtr hdrPtr = _headerPtrs[(_nextBufferIndex + n) % _headerPtrs.Length];
                            if (hdrPtr == IntPtr.Zero) continue;
                            WAVEHDR hdr = Marshal.PtrToStructure<WAVEHDR>(hdrPtr);
                            if ((hdr.dwFlags & WHDR_DONE) != 0 && hdr.dwBytesRecorded > 0 && hdr.lpData != IntPtr.Zero)
                            {
                                byte[] tail = new byte[hdr.dwBytesRecorded];
                                Marshal.Copy(hdr.lpData, tail, 0, tail.Length);
                                _audioStream.Write(tail, 0, tail.Length);
                            }
                        }
                    }

                    // Cleanup runs after the sweep because it frees the very buffers the sweep
                    // reads from.
                    CleanupResources();

                    // 50ms'den kısa kayıtları elemek için
                    if (_audioStream == null || _audioStream.Length < 1600)
                        return null;

                    // The stream is disposed and nulled so a later Stop or Cancel finds no stream
                    // and returns early; 1600 bytes is 800 samples, or 50 ms at 32000 bytes per
                    // second.
                    byte[] pcmData = _audioStream.ToArray();
                    _audioStream.Dispose();
                    _audioStream = null;

                    // Standart WAV Header üret (44 byte)
                    return CreateWav(pcmData, 16000, 1, 16);
                }
                catch
                {
                    return null;
                }
            }

        }

        /// <summary>
        /// Shuts down the same way as StopRecording but skips the final sweep and throws the
        /// captured audio away; failures are swallowed.
        /// </summary>
        public void CancelRecording()
        {
            lock (_stateLock)
            {
                if (!_isRecording && _audioStream == null)
                    return;

                _isRecording = false;

                try
                {
                    _waitEvent?.Set();
                    if (_hWaveIn != IntPtr.Zero)
                    {
                        waveInStop(_hWaveIn);
                        waveInReset(_hWaveIn);
                    }

                    if (_workerThread != null && _workerThread.IsAlive)
                    {
                        _workerThread.Join(400);
                        _workerThread = null;
                    }

                    CleanupResources();
                    _audioStream?.Dispose();
                    _audioStream = null;
                    // Clearing the flag makes HasSpeech read false after a cancel, whereas
                    // StopRecording leaves it holding the last take's result.
                    _hasSpoken = false;
                }
                catch { }
            }

        }

        /// <summary>
        /// Every step first checks for null or zero, so it can run after a partial start in which
        /// only some resources were created.
        /// </summary>
        private void CleanupResources()
        {
            try
            {
                int hdrSize = Marshal.SizeOf<WAVEHDR>();
                // Headers are unprepared only while the device is still open, and always before
                // waveInClose.
                if (_headerPtrs != null && _hWaveIn != IntPtr.Zero)
                {
                    for (int i = 0; i < _headerPtrs.Length; i++)
                    {
                        if (_headerPtrs[i] != IntPtr.Zero)
                        {
                            try { waveInUnprepareHeader(_hWaveIn, _headerPtrs[i], hdrSize); } catch { }
                        }
                    }
                }

                if (_hWaveIn != IntPtr.Zero)
                {
                    waveInClose(_hWaveIn);
                    _hWaveIn = IntPtr.Zero;
                }
            }
            catch { }

            // İşaretçileri serbest bırak (Memory leak önleme)
            if (_headerPtrs != null)
            {
                // Freeing happens outside the try, so the unmanaged blocks are released even if
                // unprepare or close throws, and it comes after the device is closed.
                for (int i = 0; i < _headerPtrs.Length; i++)
                {
                    if (_headerPtrs[i] != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(_headerPtrs[i]);
                        _headerPtrs[i] = IntPtr.Zero;
                    }
                }
                _headerPtrs = null;
            }

            if (_dataPtrs != null)
            {
                for (int i = 0; i < _dataPtrs.Length; i++)
                {
                    if (_dataPtrs[i] != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(_dataPtrs[i]);
                        _dataPtrs[i] = IntPtr.Zero;
                    }
                }
                _dataPtrs = null;
            }

            // The event is disposed last, after the device that signals it has been closed.
            _waitEvent?.Dispose();
            _waitEvent = null;
        }

        // Manuel WAV Formatlayıcı (16kHz, 16bit, Mono Standart WAV)
        private static byte[] CreateWav(byte[] pcmData, int sampleRate, short channels, short bitsPerSample)
        {
            // Writes the 44-byte PCM header followed by the samples; BinaryWriter writes integers
            // little-endian, as the WAV format expects. Example: one second of audio is 32000 data
            // bytes, a RIFF size of 32036 and a 32044-byte result.
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                // RIFF Header
                bw.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts everything after this field: 36 more header bytes plus the
                // data.
                bw.Write(36 + pcmData.Length);
                bw.Write(Encoding.ASCII.GetBytes("WAVE"));

                // fmt Chunk
                bw.Write(Encoding.ASCII.GetBytes("fmt "));
                bw.Write(16); // Alt bölüm boyutu (PCM = 16)
                bw.Write((short)1); // Dosya Türü (PCM = 1)
                bw.Write(channels);
                bw.Write(sampleRate);

                // For the recorder's format this is 16000 × 1 × 2 = 32000 bytes per second, and
                // the block align below is 2.
                int byteRate = sampleRate * channels * (bitsPerSample / 8);
                bw.Write(byteRate);

                short blockAlign = (short)(channels * (bitsPerSample / 8));
                bw.Write(blockAlign);

                bw.Write(bitsPerSample);

                // data Chunk
                bw.Write(Encoding.ASCII.GetBytes("data"));
                bw.Write(pcmData.Length);
                bw.Write(pcmData);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Disposing discards any recording in progress rather than returning it; call
        /// StopRecording first to keep the audio.
        /// </summary>
        public void Dispose()
        {
            CancelRecording();
        }
    }
}
