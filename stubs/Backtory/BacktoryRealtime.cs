// A plain stand-in for the Backtory SDK's realtime service and matchmaking, not the real SDK: an
// in-process match server. A request finds a match when another player waits in the same category,
// and answers OnMatchNotFound after a short wait of game time otherwise. BacktoryHost lets the host
// or a test stand for that other player. Every answer comes on a later frame than the call.
using System;
using System.Collections.Generic;
using System.Linq;
using Backtory.Core;
using Backtory.Core.Public;
using UnityEngine;

namespace Backtory.Core.Public
{
    public class BacktoryConnectionStatusListener
    {
        public Action OnOpen;
        public Action OnClose;
        public Action<string> OnError;
    }

    public static class BacktoryClient
    {
        static BacktoryConnectionStatusListener connected;

        public static void StartRealtimeService(BacktoryConnectionStatusListener listener)
        {
            Engine.NextFrame(() =>
            {
                if (BacktoryHost.RealtimeFails)
                {
                    listener.OnError?.Invoke("The realtime service could not be started.");
                    return;
                }
                connected = listener;
                listener.OnOpen?.Invoke();
            });
        }

        public static void StopRealtimeService()
        {
            Engine.NextFrame(() =>
            {
                BacktoryConnectionStatusListener listener = connected;
                connected = null;
                if (listener != null) listener.OnClose?.Invoke();
            });
        }
    }

    public class BacktoryMatch
    {
        public string MatchId;
        public string Address;
        public string ExtraMessage;
        public List<string> MatchParticipants;
    }

    public class BacktoryChallenge
    {
    }

    public class MatchNotFoundMessage
    {
        public string MatchMakingRequestId;
        public string MatchmakingName;
        public int Skill;
        public string MetaData;
    }

    public class GameEventMessage
    {
        public string UserId;
        public Dictionary<string, object> Data;
    }

    public class PlayerLeftMessage
    {
        public string UserId;
    }

    public class BacktoryMatchMaking
    {
        internal readonly string category;
        internal readonly int skill;
        internal string requestId;

        public Action<BacktoryMatch> OnMatchFound;
        public Action<MatchNotFoundMessage> OnMatchNotFound;

        public BacktoryMatchMaking(string category, int skill)
        {
            this.category = category;
            this.skill = skill;
        }

        public void Request(string metaData, Action<IBacktoryResponse> callback)
        {
            BacktoryUser user = BacktoryUser.CurrentUser;
            Engine.NextFrame(() =>
            {
                if (user == null)
                {
                    callback(BacktoryResponse<object>.Fail(401, "Unauthorized: nobody is signed in."));
                    return;
                }
                requestId = Guid.NewGuid().ToString("N");
                callback(BacktoryResponse<object>.Ok(null));
                BacktoryHost.Wait(new BacktoryHost.Seat { Category = category, UserId = user.UserId, MetaData = metaData, Request = this });
            });
        }

        public void Cancel(Action<IBacktoryResponse> callback)
        {
            Engine.NextFrame(() =>
            {
                if (BacktoryHost.CancelWait(this)) callback(BacktoryResponse<object>.Ok(null));
                else callback(BacktoryResponse<object>.Fail(404, "No matchmaking request of this player is waiting."));
            });
        }
    }

    public class BacktoryRealtimeGame
    {
        readonly BacktoryMatch match;
        readonly string userId;
        BacktoryConnectionStatusListener listener;

        public Action OnGameStarted;
        public Action<GameEventMessage> OnGameEvent;
        public Action<PlayerLeftMessage> OnPlayerLeft;

        public BacktoryRealtimeGame(BacktoryMatch match)
        {
            this.match = match;
            BacktoryUser user = BacktoryUser.CurrentUser;
            userId = user == null ? null : user.UserId;
        }

        public void Join(BacktoryConnectionStatusListener listener)
        {
            this.listener = listener;
            Engine.NextFrame(() =>
            {
                BacktoryHost.Room room = BacktoryHost.RoomOf(match, userId);
                if (room == null)
                {
                    listener.OnError?.Invoke("No such match for this player.");
                    return;
                }
                room.Games.Add(this);
                listener.OnOpen?.Invoke();
                // Started on a later frame than the join, once every player of the game has joined;
                // the stand-in players count as joined from the start.
                if (!room.Started && room.Players.All(p => room.HostPlayers.Contains(p) || room.Games.Any(g => g.userId == p)))
                {
                    room.Started = true;
                    Engine.NextFrame(() =>
                    {
                        foreach (BacktoryRealtimeGame g in room.Games.ToList()) g.OnGameStarted?.Invoke();
                    });
                }
            });
        }

        public void Leave()
        {
            Engine.NextFrame(() =>
            {
                BacktoryHost.Room room = BacktoryHost.RoomOf(match, userId);
                if (room == null) return;
                room.Games.Remove(this);
                room.Players.Remove(userId);
                if (listener != null) listener.OnClose?.Invoke();
                BacktoryHost.PlayerLeft(room, userId);
            });
        }

        public void SendGameEvent(string message, Dictionary<string, string> data, bool ignoreWebhook)
        {
            Dictionary<string, string> sent = new Dictionary<string, string>(data);
            Engine.NextFrame(() =>
            {
                BacktoryHost.Room room = BacktoryHost.RoomOf(match, userId);
                if (room != null) BacktoryHost.Deliver(room, userId, message, sent);
            });
        }
    }
}

namespace Backtory.Core
{
    /// The host's side of the match server: a test or the host stands for another player with it.
    public static class BacktoryHost
    {
        /// Makes StartRealtimeService answer OnError (also set by BACKTORY_REALTIME_FAIL=1).
        public static bool RealtimeFails = Environment.GetEnvironmentVariable("BACKTORY_REALTIME_FAIL") == "1";
        /// Game time a request waits for another player before OnMatchNotFound.
        public static float MatchNotFoundSeconds = 3f;
        /// Every game event that reached a stand-in player, the game's own among them.
        public static readonly List<ReceivedEvent> Received = new List<ReceivedEvent>();

        public class ReceivedEvent
        {
            public string ToUserId;
            public string FromUserId;
            public string Message;
            public Dictionary<string, string> Data;
        }

        internal class Seat
        {
            public string Category;
            public string UserId;
            public string MetaData;
            public BacktoryMatchMaking Request;
        }

        internal class Room
        {
            public BacktoryMatch Match;
            public List<string> Players = new List<string>();
            public HashSet<string> HostPlayers = new HashSet<string>();
            public List<BacktoryRealtimeGame> Games = new List<BacktoryRealtimeGame>();
            public bool Started;
        }

        static readonly List<Seat> waiting = new List<Seat>();
        static readonly List<Room> rooms = new List<Room>();

        /// Puts a stand-in player into the category's queue (null: whichever category is asked for
        /// next); a game's request there matches it.
        public static void AddWaitingPlayer(string category, string userId, string name)
        {
            Wait(new Seat { Category = category, UserId = userId, MetaData = "{\"name\": \"" + name + "\"}" });
        }

        /// Sends a game event as the stand-in player to every player of its match, on a later frame.
        public static void SendGameEvent(string userId, string message, Dictionary<string, string> data)
        {
            Dictionary<string, string> sent = new Dictionary<string, string>(data);
            Engine.NextFrame(() =>
            {
                Room room = rooms.FirstOrDefault(r => r.Players.Contains(userId));
                if (room != null) Deliver(room, userId, message, sent);
            });
        }

        /// The stand-in player leaves its match (the others get OnPlayerLeft) or the queue.
        public static void Leave(string userId)
        {
            waiting.RemoveAll(s => s.Request == null && s.UserId == userId);
            Engine.NextFrame(() =>
            {
                Room room = rooms.FirstOrDefault(r => r.Players.Contains(userId));
                if (room == null) return;
                room.Players.Remove(userId);
                room.HostPlayers.Remove(userId);
                PlayerLeft(room, userId);
            });
        }

        /// Drops every waiting player, match and received event (between tests).
        public static void Reset()
        {
            waiting.Clear();
            rooms.Clear();
            Received.Clear();
        }

        internal static void Wait(Seat seat)
        {
            Seat other = waiting.FirstOrDefault(s => (s.Category == seat.Category || s.Category == null || seat.Category == null) && s.UserId != seat.UserId);
            if (other == null)
            {
                waiting.Add(seat);
                if (seat.Request != null) NotFoundLater(seat, Time.time + MatchNotFoundSeconds);
                return;
            }
            waiting.Remove(other);
            Room room = new Room();
            room.Match = new BacktoryMatch
            {
                MatchId = Guid.NewGuid().ToString("N"),
                Address = "127.0.0.1",
                ExtraMessage = "",
                MatchParticipants = new List<string> { other.UserId, seat.UserId }
            };
            room.Players.AddRange(room.Match.MatchParticipants);
            foreach (Seat s in new[] { other, seat }) if (s.Request == null) room.HostPlayers.Add(s.UserId);
            rooms.Add(room);
            Engine.NextFrame(() =>
            {
                foreach (Seat s in new[] { other, seat })
                    if (s.Request != null) s.Request.OnMatchFound?.Invoke(room.Match);
            });
        }

        static void NotFoundLater(Seat seat, float deadline)
        {
            Engine.NextFrame(() =>
            {
                if (!waiting.Contains(seat)) return;
                if (Time.time < deadline) { NotFoundLater(seat, deadline); return; }
                waiting.Remove(seat);
                seat.Request.OnMatchNotFound?.Invoke(new MatchNotFoundMessage
                {
                    MatchMakingRequestId = seat.Request.requestId,
                    MatchmakingName = seat.Category,
                    Skill = seat.Request.skill,
                    MetaData = seat.MetaData
                });
            });
        }

        internal static bool CancelWait(BacktoryMatchMaking request)
        {
            return waiting.RemoveAll(s => s.Request == request) > 0;
        }

        internal static Room RoomOf(BacktoryMatch match, string userId)
        {
            return rooms.FirstOrDefault(r => r.Match == match && r.Players.Contains(userId));
        }

        internal static void Deliver(Room room, string fromUserId, string message, Dictionary<string, string> data)
        {
            foreach (string p in room.HostPlayers)
                Received.Add(new ReceivedEvent { ToUserId = p, FromUserId = fromUserId, Message = message, Data = data });
            foreach (BacktoryRealtimeGame g in room.Games.ToList())
                g.OnGameEvent?.Invoke(new GameEventMessage { UserId = fromUserId, Data = data.ToDictionary(kv => kv.Key, kv => (object)kv.Value) });
        }

        internal static void PlayerLeft(Room room, string userId)
        {
            foreach (BacktoryRealtimeGame g in room.Games.ToList())
                g.OnPlayerLeft?.Invoke(new PlayerLeftMessage { UserId = userId });
        }
    }
}
