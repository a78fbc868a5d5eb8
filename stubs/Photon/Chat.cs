// Stand-in for Photon Chat and its server: the server keeps each channel's subscribers, and Service()
// hands a client its answers and every message published on its channels since the last call.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;

namespace Photon.Chat
{
    public enum ChatState { Uninitialized, ConnectedToFrontEnd, Disconnected }

    public class AuthenticationValues
    {
        public string UserId;
        public AuthenticationValues(string userId) { UserId = userId; }
    }

    public interface IChatClientListener
    {
        void OnConnected();
        void OnSubscribed(string[] channels, bool[] results);
        void OnGetMessages(string channelName, string[] senders, object[] messages);
    }

    public class ChatClient
    {
        internal static Dictionary<string, List<ChatClient>> channels = new Dictionary<string, List<ChatClient>>();
        IChatClientListener listener;
        string userId;
        List<Action> answers = new List<Action>();
        List<(string channel, string sender, object message)> inbox = new List<(string, string, object)>();
        public string ChatRegion;

        public ChatClient(IChatClientListener listener, ConnectionProtocol protocol) { this.listener = listener; }

        /// <summary>
        /// appId and appVersion are ignored, and OnConnected is only queued for the next Service()
        /// call; Photon Chat uses the app id to connect to its server.
        /// </summary>
        public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
        {
            userId = authValues.UserId;
            answers.Add(listener.OnConnected);
            return true;
        }

        public bool Subscribe(string[] channels)
        {
            foreach (var channel in channels)
            {
                if (!ChatClient.channels.ContainsKey(channel)) ChatClient.channels[channel] = new List<ChatClient>();
                ChatClient.channels[channel].Add(this);
            }
            answers.Add(() => listener.OnSubscribed(channels, channels.Select(c => true).ToArray()));
            return true;
        }

        public bool PublishMessage(string channelName, object message)
        {
            if (!channels.TryGetValue(channelName, out var subscribers)) return false;
            foreach (var client in subscribers) client.inbox.Add((channelName, userId, message));
            return true;
        }

        public void Service()
        {
            var now = answers.ToArray();
            answers.Clear();
            foreach (var answer in now) answer();
            var messages = inbox.ToArray();
            inbox.Clear();
            foreach (var channel in messages.GroupBy(m => m.channel))
                listener.OnGetMessages(channel.Key, channel.Select(m => m.sender).ToArray(), channel.Select(m => m.message).ToArray());
        }
    }
}
