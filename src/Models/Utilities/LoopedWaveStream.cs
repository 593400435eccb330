/*
 * Wraps a NAudio WaveStream so reads never run out: at the end of the source it rewinds to the
 * start and keeps filling the buffer. Format, length and position pass straight through to the
 * source, and disposing this stream disposes the source too.
 */
using NAudio.Wave;

namespace JalsaLix.Models.Utilities
{
    /// <summary>
    /// NAudio library helper: Loop a WAV sound stream
    /// </summary>
    public class LoopedWaveStream : WaveStream
    {

        private WaveStream source;

        public LoopedWaveStream(WaveStream source)
        {
            this.source = source;
        }

        public override WaveFormat WaveFormat => source.WaveFormat;

        public override long Length => source.Length;

        public override long Position
        {
            get => source.Position;
            set => source.Position = value;
        }

        protected override void Dispose(bool disposing)
        {
            source.Dispose();
            base.Dispose(disposing);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int totalBytesRead = 0;

            while (totalBytesRead < count)
            {
                int bytesRead = source.Read(buffer, offset + totalBytesRead, count - totalBytesRead);
                if (bytesRead == 0)
                {
                    // A zero read at position 0 means the source is empty, so the loop stops
                    // instead of spinning forever.
                    if (source.Position == 0)
                    {
                        break;
                    }
                    else
                    {
                        // Example: a 1000-byte source at position 900 with count 300 reads 100,
                        // hits the end, rewinds and reads 200, returning 300.
                        source.Position = 0;
                    }
                }
                totalBytesRead += bytesRead;
            }
            return totalBytesRead;
        }
    }
}
