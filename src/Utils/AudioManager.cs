/*
 * Plays AudioAssets on a pool of AudioChannels that grows when no channel is free. Play claims the
 * channel it hands out, so a caller that keeps it is never cut off by another sound; StopAll(true)
 * and Dispose release the claims. Dispose also destroys the channels' GameObjects, and the next
 * Play starts a new pool.
 */
namespace Utils
{
    using System;
    using System.Collections.Generic;

    public class AudioManager : IDisposable, IDependency
    {
        private readonly List<AudioChannel> channels = new List<AudioChannel>();

        /// <summary>
        /// Plays the asset once on a free, unclaimed channel.
        /// </summary>
        /// <returns>The channel now claimed by the caller.</returns>
        public AudioChannel Play(AudioAsset asset)
        {
            return Play(asset, false);
        }

        /// <summary>
        /// Plays the asset on a free, unclaimed channel, adding one when there is none.
        /// </summary>
        /// <returns>The channel now claimed by the caller.</returns>
        public AudioChannel Play(AudioAsset asset, bool loop)
        {
            AudioChannel channel = channels.Find(c => !c.IsClaimed && !c.IsPlaying);
            if (channel == null)
            {
                channel = new AudioChannel("AudioChannel " + channels.Count);
                channels.Add(channel);
            }

            channel.IsClaimed = true;
            channel.Play(asset, loop);
            return channel;
        }

        /// <summary>
        /// First channel that is not playing, claimed or not; null when every channel is busy.
        /// </summary>
        public AudioChannel GetAvailableChannel()
        {
            return channels.Find(c => !c.IsPlaying);
        }

        /// <summary>
        /// Stops every channel whose last sound is the asset.
        /// </summary>
        public void Stop(AudioAsset asset)
        {
            foreach (AudioChannel channel in channels)
            {
                if (channel.Asset == asset)
                {
                    channel.Stop();
                }
            }
        }

        /// <summary>
        /// Stops every channel and keeps their GameObjects for reuse.
        /// </summary>
        /// <param name="releaseClaims">Also releases the claims, so Play may reuse every channel.</param>
        public void StopAll(bool releaseClaims)
        {
            foreach (AudioChannel channel in channels)
            {
                channel.Stop();
                if (releaseClaims)
                {
                    channel.IsClaimed = false;
                }
            }
        }

        /// <summary>
        /// Destroys every channel; a later Play builds new ones.
        /// </summary>
        public void Dispose()
        {
            foreach (AudioChannel channel in channels)
            {
                channel.Dispose();
            }

            channels.Clear();
        }
    }
}
