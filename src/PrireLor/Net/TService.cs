/*
 * Owns the TChannels it creates, keyed by channel id. ConnectChannel builds and registers a
 * channel without starting it. Remove is the one path that drops and disposes a channel, and
 * Dispose runs it for each channel. Update does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace PrireLor.Net
{
    /// <summary>
    /// The TCP transport: one TChannel per connection. Channel events reach the game thread
    /// through OneThreadSynchronizationContext.
    /// </summary>
    public class TService : AService
    {
        private readonly Dictionary<long, TChannel> channels = new Dictionary<long, TChannel>();

        public TService()
        {
        }

        public override AChannel GetChannel(long id)
        {
            TChannel channel;
            channels.TryGetValue(id, out channel);
            return channel;
        }

        public override AChannel ConnectChannel(IPEndPoint ipEndPoint)
        {
            TChannel channel = new TChannel(ipEndPoint, this);
            channels[channel.Id] = channel;
            return channel;
        }

        public override AChannel ConnectChannel(string address)
        {
            return ConnectChannel(NetworkHelper.ToIPEndPoint(address));
        }

        public override void Remove(long channelId)
        {
            TChannel channel;
            // An unknown or already removed id is ignored, so removing twice is harmless.
            if (!channels.TryGetValue(channelId, out channel))
            {
                return;
            }
            channels.Remove(channelId);
            channel.Dispose();
        }

        public override void Update()
        {
        }

        public override void Dispose()
        {
            // The keys are copied first because Remove changes the dictionary inside the loop.
            foreach (long id in channels.Keys.ToList())
            {
                Remove(id);
            }
            base.Dispose();
        }
    }
}
