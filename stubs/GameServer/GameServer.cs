// Stand-in for the game's server (not the real one): login and best-score rank lists kept in memory, in the client's framing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetMessage;
using ProtoBuf;

public static class GameServer {
    class Rec { public string acc; public int score, maxCombo, star, moveStep; public long seq; }

    static readonly object gate = new object();
    // Key "L<level>" for a level's list, "T<RankType>" for an endless list; inner key is the account.
    static readonly Dictionary<string, Dictionary<string, Rec>> boards = new Dictionary<string, Dictionary<string, Rec>>();
    static long seq;

    public static int Main(string[] args) {
        int port = args.Length > 0 ? int.Parse(args[0]) : 10928;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Log("listening on 127.0.0.1:" + port);
        new Thread(() => {
            try {
                while (true) {
                    TcpClient c = listener.AcceptTcpClient();
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            } catch (Exception) { }
        }) { IsBackground = true }.Start();
        while (Console.In.Read() >= 0) { }   // runs until stdin ends; Ctrl-C ends the process as usual
        listener.Stop();
        return 0;
    }

    static void Log(string line) {
        lock (gate) { Console.WriteLine(line); Console.Out.Flush(); }
    }

    // Frame (BinaryHand.ToBytes): u16 length = body bytes + 2 (counts the code, not itself), u16 code, body; little-endian.
    static void Serve(TcpClient client) {
        string who = client.Client.RemoteEndPoint.ToString();
        string account = null;
        try {
            using (client)
            using (NetworkStream s = client.GetStream()) {
                var head = new byte[4];
                while (ReadFull(s, head)) {
                    int len = (head[0] | head[1] << 8) - 2;
                    ushort code = (ushort)(head[2] | head[3] << 8);
                    if (len < 0) { Log(who + " bad frame length, closing"); break; }
                    var body = new byte[len];
                    if (!ReadFull(s, body)) break;
                    Handle(s, who, code, body, ref account);
                }
            }
        } catch (Exception e) { Log(who + " error: " + e.Message); }
        Log(who + " closed");
    }

    static bool ReadFull(Stream s, byte[] buf) {
        for (int n = 0, r; n < buf.Length; n += r)
            if ((r = s.Read(buf, n, buf.Length - n)) <= 0) return false;
        return true;
    }

    static T Parse<T>(byte[] body) => Serializer.Deserialize<T>(new MemoryStream(body));

    static void Send<T>(Stream s, pack code, T msg) {
        var ms = new MemoryStream();
        Serializer.Serialize(ms, msg);
        byte[] body = ms.ToArray();
        int len = body.Length + 2;
        var frame = new byte[body.Length + 4];
        frame[0] = (byte)len; frame[1] = (byte)(len >> 8);
        frame[2] = (byte)(int)code; frame[3] = (byte)((int)code >> 8);
        Buffer.BlockCopy(body, 0, frame, 4, body.Length);
        s.Write(frame, 0, frame.Length);
    }

    static void Handle(Stream s, string who, ushort code, byte[] body, ref string account) {
        switch (code) {
            case (ushort)pack.LOGIN: {
                // LoginInView logs in with the typed name once connected; the last accepted account is the connection's.
                Login m = Parse<Login>(body);
                bool ok = !string.IsNullOrWhiteSpace(m.account);
                if (ok) account = m.account;
                Log(who + " Login account=" + m.account + " platform=" + m.platform + " -> " + (ok ? "LOGIN_SUCCESS" : "LOGIN_FAIL"));
                Send(s, pack.LOGIN_RES, new Login_Res { result = ok ? LoginResult.LOGIN_SUCCESS : LoginResult.LOGIN_FAIL });
                break;
            }
            case (ushort)pack.LEVEL_PASS: {
                // The client waits for a rank reply after a pass (NetCache.SendLevelData sets the rank callback).
                LevelPass m = Parse<LevelPass>(body);
                Log(who + " LevelPass acc=" + account + " level=" + m.level + " score=" + m.score + " star=" + m.star + " maxCombo=" + m.maxCombo + " moveStep=" + m.moveStep);
                Keep("L" + m.level, account, m.score, m.maxCombo, m.star, m.moveStep);
                Send(s, pack.RANKINGS, Ranks(RankType.LevelMode, "L" + m.level, account, 1, 10));
                break;
            }
            case 227: {
                // EndlessScore; OtherModeEndView waits for a rank reply to show the player's new rank.
                EndlessScore m = Parse<EndlessScore>(body);
                Log(who + " EndlessScore acc=" + account + " type=" + m.type + " score=" + m.score + " maxCombo=" + m.maxCombo);
                Keep("T" + m.type, account, m.score, m.maxCombo, 0, 0);
                Send(s, pack.RANKINGS, Ranks(m.type, "T" + m.type, account, 1, 100));
                break;
            }
            case (ushort)pack.GET_RANK: {
                GetRankList m = Parse<GetRankList>(body);
                string key = m.type == RankType.LevelMode ? "L" + m.level : "T" + m.type;
                Rankings r = Ranks(m.type, key, account, m.start, m.count);
                Log(who + " GetRankList acc=" + account + " type=" + m.type + " level=" + m.level + " start=" + m.start + " count=" + m.count + " -> " + r.ranks.Count + " ranks, mine " + r.myrank.position);
                Send(s, pack.RANKINGS, r);
                break;
            }
            default:
                Log(who + " unknown code " + code + " (" + body.Length + " bytes), ignored");
                break;
        }
    }

    // Keeps the best score per account in a list; the best star is kept apart from the score.
    static void Keep(string key, string acc, int score, int maxCombo, int star, int moveStep) {
        if (acc == null) return;   // not logged in
        lock (gate) {
            if (!boards.TryGetValue(key, out var board)) boards[key] = board = new Dictionary<string, Rec>();
            if (!board.TryGetValue(acc, out Rec r) || score > r.score)
                board[acc] = new Rec { acc = acc, score = score, maxCombo = maxCombo, moveStep = moveStep, star = Math.Max(star, r?.star ?? 0), seq = ++seq };
            else
                r.star = Math.Max(r.star, star);
        }
    }

    // Positions are 1-based, best score first (earlier record first on ties); start is 1-based.
    // myrank is never null: RankModel.SetRanks reads myrank.position whenever the list is not empty,
    // so an account without a record gets a unit with position 0 (no row highlighted).
    static Rankings Ranks(RankType type, string key, string acc, int start, int count) {
        var res = new Rankings { type = type };
        lock (gate) {
            List<Rec> all = boards.TryGetValue(key, out var board) ? board.Values.OrderByDescending(r => r.score).ThenBy(r => r.seq).ToList() : new List<Rec>();
            Func<int, RankUnit> unit = i => new RankUnit { position = i + 1, acc = all[i].acc, score = all[i].score, maxCombo = all[i].maxCombo, star = all[i].star };
            for (int i = Math.Max(start, 1) - 1; i < all.Count && res.ranks.Count < count; i++) res.ranks.Add(unit(i));
            int me = acc == null ? -1 : all.FindIndex(r => r.acc == acc);
            res.myrank = me >= 0 ? unit(me) : new RankUnit { position = 0, acc = acc ?? "" };
        }
        return res;
    }
}
