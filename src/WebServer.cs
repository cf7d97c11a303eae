/*
 * Hosts a small ASP.NET Core web app that serves one self-contained HTML control page plus
 * plain-text GET endpoints that let remote users drive the radio automation held by MainForm.
 * Every request carries its password in an X-Password header. IsAuthorized only checks that the
 * password is known, while GetUserRole also resolves Admin or Live_DJ and records the caller in
 * the login table that GetActiveUsers reports from. Start must run before anything else, since it
 * stores the MainForm that Users and every handler read. The page then polls the endpoints on
 * timers, and StopAsync and RestartAsync tear the host down and build it again.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using RadioMixerAutomation.Properties;
using RadioAutomation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

public class WebServer
{
    /// <summary>
    /// Roles returned by GetUserRole. None means the header was missing or matched no password.
    /// Admin-only endpoints compare against Admin, so a Live_DJ caller gets 403 there.
    /// </summary>
    private enum WebUserRole
    {
        None,
        Admin,
        Live_DJ
    }

    /// <summary>
    /// Set only after app.Start has run; StopAsync treats null as no host running.
    /// </summary>
    private WebApplication? _app;
    private MainForm _mainForm;

    // pas dit aan indien gewenst >>
    private string Password => Settings.Default.WebPassword;
    private string LivePassword => Settings.Default.WebLivePassword;
    /// <summary>
    /// Read through MainForm on every access rather than kept here, so it needs _mainForm set by
    /// Start.
    /// </summary>
    private List<WebUser> Users => _mainForm.WebUsers;
    private readonly HashSet<string> _loggedPasswords = new();
    /// <summary>
    /// Last-seen time per password, written by GetUserRole on each matching call.
    /// </summary>
    private readonly Dictionary<string, DateTime> _activeUsers = new();
    private readonly TimeSpan SessionTimeout = TimeSpan.FromMinutes(3);
    /// <summary>
    /// Password to login time. Entries older than LoginTimeout are purged at the start of every
    /// GetUserRole call, and GetActiveUsers lists whatever remains.
    /// </summary>
    private readonly Dictionary<string, DateTime> _activeLogins = new();
    private readonly TimeSpan LoginTimeout = TimeSpan.FromMinutes(3);
    private readonly List<string> _chatMessages = new();
    /// <summary>
    /// These three flood tables are keyed by the raw X-Password value and are used only by
    /// /chat/send.
    /// </summary>
    private readonly Dictionary<string, DateTime> _lastChatTime = new();
    private readonly Dictionary<string, int> _chatFloodCount = new();
    private readonly Dictionary<string, DateTime> _chatBlockedUntil = new();


    /// <summary>
    /// Matching order is the default admin password, then the live password, then individual users
    /// in list order, with the first match winning. A user whose password equals the admin password
    /// therefore comes out as the default Admin.
    /// </summary>
    private WebUserRole GetUserRole(HttpContext context)
    {
        if (!context.Request.Headers.TryGetValue("X-Password", out var pw))
            return WebUserRole.None;

        var now = DateTime.Now;

        // Requests arrive on several threads at once, so the login tables are changed under one
        // lock, which GetActiveUsers and RemoveActiveLogin take as well.
        lock (_activeLogins)
        {
            // Keys are copied with ToList first, because removing from a dictionary while
            // enumerating its own key collection throws.
            foreach (var key in _activeLogins.Keys.ToList())
            {
                if (now - _activeLogins[key] > LoginTimeout)
                {
                    _activeLogins.Remove(key);
                }
            }
            // For the two default passwords the login time is refreshed on every call, so they
            // stay listed as long as calls keep arriving.
            if (pw == Password)
            {
                _activeUsers[pw] = now;
                _activeLogins[pw] = now;
                return WebUserRole.Admin;
            }

            if (pw == LivePassword)
            {
                _activeUsers[pw] = now;
                _activeLogins[pw] = now;
                return WebUserRole.Live_DJ;
            }

            // Externe individuele user
            var user = Users.FirstOrDefault(u => u.Password == pw);
            if (user != null)
            {
                _activeUsers[pw] = now;
                // Individual users keep their first login time. Example: first seen at 10:00, the
                // entry expires after 10:03, and a call at 10:03:01 purges it and then re-adds it
                // with the new time.
                if (!_activeLogins.ContainsKey(pw))
                    _activeLogins[pw] = now;
                // Any role string other than exactly "Admin" (case-sensitive) maps to Live_DJ.
                return user.Role == "Admin"
                    ? WebUserRole.Admin
                    : WebUserRole.Live_DJ;
            }

            return WebUserRole.None;
        }
    }
    /// <summary>
    /// Takes the same lock as GetUserRole and removes only the login entry. The next GetUserRole
    /// call with that password adds it back.
    /// </summary>
    public void RemoveActiveLogin(string password)
    {
        lock (_activeLogins)
            _activeLogins.Remove(password);
    }
    /// <summary>
    /// Uses the same matching as GetUserRole but takes no lock and records nothing, so endpoints
    /// guarded by it do not refresh the login table. For an open page, that refresh comes from its
    /// /role call every 3 seconds.
    /// </summary>
    private bool IsAuthorized(HttpContext context)
    {
        if (!context.Request.Headers.TryGetValue("X-Password", out var pw))
            return false;
        if (pw == Password || pw == LivePassword)
            return true;
        return Users.Any(u => u.Password == pw);

    }
    /// <summary>
    /// Returns "Onbekend" when the header is missing or matches nothing. The name goes into chat
    /// lines and log entries, and the page compares it with /whoami to colour its own chat lines.
    /// </summary>
    private string GetUserNameFromContext(HttpContext context)
    {
        if (!context.Request.Headers.TryGetValue("X-Password", out var pw))
            return "Onbekend";

        if (pw == Password)
            return "Admin (default)";
        if (pw == LivePassword)
            return "Live_DJ (default)";

        var user = Users.FirstOrDefault(u => u.Password == pw);
        return user?.Name ?? "Onbekend";
    }
    /// <summary>
    /// Builds the list under the login lock, in the dictionary's enumeration order. A password
    /// whose user has since been removed from Users is skipped.
    /// </summary>
    public List<string> GetActiveUsers()
    {
        var list = new List<string>();

        lock (_activeLogins)
        {
            foreach (var kv in _activeLogins)
            {
                var pw = kv.Key;
                var lastSeen = kv.Value;

                if (pw == Password)
                {
                    list.Add("Admin (master) – Online");
                    continue;
                }

                if (pw == LivePassword)
                {
                    list.Add("Live DJ (default) – Online");
                    continue;
                }
                var user = Users.FirstOrDefault(u => u.Password == pw);
                if (user != null)
                    list.Add(user.Name + " (" + user.Role + ") – Online");

            }
        }

        return list;
    }

    // <<

    public void Start(MainForm mainForm, List<WebUser> users)
    {
        // Stored first because Users and the endpoint handlers dereference it.
        _mainForm = mainForm;

        var builder = WebApplication.CreateBuilder();
        // ~bind to all network interfaces
        int port = Settings.Default.WebPort;
        builder.WebHost.UseUrls($"http://0.0.0.0:{port}");

        var app = builder.Build();
        // chat.txt is resolved against the process's current directory. Take(50) keeps the first
        // 50 lines, matching the 50-message cap in /chat/send.
        if (System.IO.File.Exists("chat.txt"))
        {
            _chatMessages.Clear();
            _chatMessages.AddRange(System.IO.File.ReadAllLines("chat.txt").Take(50));
        }
        // ---------- PAGINA ----------
        app.MapGet("/", async context =>
{
    // The page itself needs no password. Its script logs in by calling /status and keeps the
    // password only in page memory.
    context.Response.ContentType = "text/html";
    // Timers in the script: update runs every 3 s after login, chat every 3 s, the VU meter every
    // 300 ms, and sysinfo every 5 s. loadChat expects "HH:mm Name: text"; substring(6) skips the
    // time and the space, so "14:05 DJ: hi" gives the name "DJ". The VU handler expects "l;r" and
    // scales each value by 100 capped at 100, so "0.42;1.3" gives widths of 42% and 100%.
    await context.Response.WriteAsync(@"
<!DOCTYPE html>
<html>
<head>
<title>Radio Automation Control ValtaNor</title>
<meta charset=""utf-8"">
<style>
body {
    font-family: Arial;
    background: #1e1e1e;
    color: white;
    text-align: center;
    margin-top: 30px;
}
button {
    width: 200px;
    height: 60px;
    font-size: 20px;
    margin: 10px;
    border: none;
    border-radius: 8px;
    cursor: pointer;
}
.start { background: #2ecc71; }
.stop  { background: #e74c3c; }
.next  { background: #3498db; }
.running { background: green; padding: 6px 12px; border-radius: 6px; }
.stopped { background: darkred; padding: 6px 12px; border-radius: 6px; }
.chat-me {
    color: #2ecc71;   /* groen */
    font-weight: bold;
}

.chat-other {
    color: white;
}
pre {
    background: #111;
    padding: 10px;
    width: 80%;
    margin: 20px auto;
    text-align: left;
}
.audio-player {
    width: 320px;       /* vaste breedte */
    max-width: 90%;     /* mobiel veilig */
    margin: 0 auto;     /* centreren */
    display: block;
}
.vu-bar {
    width: 100%;
    height: 12px;
    background: #333;
    border-radius: 3px;
    overflow: hidden;
}

.vu-fill {
    height: 100%;
    width: 0%;
    background: linear-gradient(
        to right,
        #2ecc71,
        #f1c40f,
        #e74c3c
    );
transition: width 0.3s linear;
}
@media (max-width: 600px) {
    #vumeter {
        width: 240px;
        margin: 12px auto;
    }

    .vu-bar {
        height: 8px;
    }
}
</style>
</head>

<body>

<h1>Radio Automation Remote</h1>

<div id=""loginBox"">
Password:
<input type=""password"" id=""pw"" style=""font-size:18px;""
       onkeydown=""if(event.key==='Enter') { event.preventDefault(); tryLogin(); }"">
</div>

<p>Status: <span id=""status"" class=""stopped"">Onbekend</span></p>
<p>Role: <strong id=""role"">—</strong></p>
<p>Now playing: <strong id=""nowplaying"">—</strong></p>
<div id=""vumeter"" style=""width:320px;margin:20px auto;"">
    <div class=""vu-bar"">
        <div id=""vuL"" class=""vu-fill""></div>
    </div>

    <div class=""vu-bar"" style=""margin-top:6px;"">
        <div id=""vuR"" class=""vu-fill""></div>
    </div>
</div>

<div>
<button class=""start"" onclick=""send('start')"">START</button>
<button class=""stop""  onclick=""send('stop')"">STOP</button>
<button class=""next""  onclick=""send('next')"">NEXT</button>
<button class=""start"" onclick=""send('livestart')"">LIVE START</button>
<button class=""stop""  onclick=""send('livestop')"">LIVE STOP</button>
<button onclick=""updateScheduler()"">Update scheduler</button>
</div>

<div id=""player"" style=""display:none;"">
    <h3>🔊 listen live</h3>
   <audio id=""audioPlayer"" controls preload=""none"" class=""audio-player""></audio> 
</div>
<pre id=""activeusers"">—</pre>
<h3>Chat</h3>
<pre id=""chat""
     style=""height:200px; overflow-y:auto; text-align:left;"">
Loading...
</pre>

<textarea id=""chatmsg""
          rows=""2""
          style=""width:320px; resize:none;""
          placeholder=""Type bericht en druk op Enter...""
          onkeydown=""chatKey(event)""></textarea>
<h3>Next songs</h3>
<pre id=""scheduler"">Loading...</pre>
<script>
let authorized = false;
let timer = null;
let savedPassword = '';
let myUserName = '';

async function tryLogin() {
    const pw = document.getElementById('pw').value;
    if (!pw) return;

    const res = await fetch('/status', { headers: { 'X-Password': pw } });
    if (res.status === 401) {
        alert('Wrong password');
        return;
    }

    authorized = true;
    document.getElementById('loginBox').style.display = 'none';
    savedPassword = pw;

myUserName = await fetch('/whoami', { headers: { 'X-Password': pw } })
                   .then(r => r.text());

    if (!timer)
        timer = setInterval(update, 3000);

    update();
}

async function send(cmd) {
    const pw = document.getElementById('pw').value;

    const res = await fetch('/' + cmd, {
        headers: { 'X-Password': pw }
    });

    if (res.status === 401) { alert('Wrong password'); return; }
    if (res.status === 403) { alert('Not authorised'); return; }

    update();
}

async function loadChat() {
    if (!authorized) return;
    if (!myUserName) return;   // 🔒 WACHT tot naam bekend is

    const pw = savedPassword;
    const h = { headers: { 'X-Password': pw } };

    const txt = await fetch('/chat', h).then(r => r.text());
    const box = document.getElementById('chat');
    box.innerHTML = '';

    const lines = txt.split('\n');

    lines.forEach(line => {
        if (!line.trim()) return;

        const div = document.createElement('div');

        // Verwacht: ""HH:mm Naam: bericht""
        const afterTime = line.substring(6);
        const colonIndex = afterTime.indexOf(':');
        let name = '';

        if (colonIndex !== -1) {
            name = afterTime.substring(0, colonIndex).trim();
        }

        if (name === myUserName) {
            div.className = 'chat-me';
        } else {
            div.className = 'chat-other';
        }

        div.textContent = line;
        box.appendChild(div);
    });

    box.scrollTop = box.scrollHeight;
}







async function sendChat() {
    const msg = document.getElementById('chatmsg').value;
    if (!msg) return;

    const pw = savedPassword;

    const res = await fetch('/chat/send?msg=' + encodeURIComponent(msg), {
        headers: { 'X-Password': pw }
    });

    const responseText = await res.text();

    // server stuurt foutmelding → toon die
    if (responseText && responseText !== 'OK') {
        alert(responseText);
        return;
    }

    document.getElementById('chatmsg').value = '';
    loadChat();
}


setInterval(loadChat, 3000);


async function updateScheduler() {
    const pw = document.getElementById('pw').value;
    const res = await fetch('/updatescheduler', { headers: { 'X-Password': pw } });

    if (res.status === 403) { alert('Not authorised'); return; }
    update();
}

function chatKey(e) {
    if (e.key === 'Enter' && !e.shiftKey) {
        e.preventDefault();
        sendChat();
    }
}

async function update() {
    if (!authorized) return;

    const pw = document.getElementById('pw').value;
    const h = { headers: { 'X-Password': pw } };

    const status = await fetch('/status', h).then(r => r.text());
    const role = await fetch('/role', h).then(r => r.text());
    document.getElementById('role').textContent = role;

    const el = document.getElementById('status');
    el.textContent = status.toUpperCase();
    el.className = status === 'stopped' ? 'stopped' : 'running';

    try {
        const now = await fetch('/nowplaying', h).then(r => r.text());
        document.getElementById('nowplaying').textContent = now;
    } catch {}

    const sched = await fetch('/scheduler', h).then(r => r.text());
    document.getElementById('scheduler').textContent = sched;

    await updateStreamPlayer(h);

try {
    const au = await fetch('/activeusers', h).then(r => r.text());
    document.getElementById('activeusers').textContent = au || 'Geen actieve users';
    } catch {}
}

async function updateStreamPlayer(h) {
    const res = await fetch('/streaminfo', h);
    if (!res.ok) return;

    const url = (await res.text()).trim();
    const player = document.getElementById('player');
    const audio = document.getElementById('audioPlayer');

    if (!url) {
        player.style.display = 'none';
        audio.src = '';
        return;
    }

    if (audio.src !== url)
        audio.src = url;

    player.style.display = 'block';
}

setInterval(async () => {
    if (!authorized) return;

    const pw = savedPassword;
    const h = { headers: { 'X-Password': pw } };

    const res = await fetch('/vumeter', h);
    if (!res.ok) return;

    const parts = (await res.text()).split(';');
    if (parts.length !== 2) return;

    const left = Math.min(parseFloat(parts[0]) * 100, 100);
    const right = Math.min(parseFloat(parts[1]) * 100, 100);

    document.getElementById('vuL').style.width = left + '%';
    document.getElementById('vuR').style.width = right + '%';
}, 300);   // ~3× per seconde

async function loadSysInfo() {
    try {
        const txt = await fetch('/sysinfo').then(r => r.text());
        document.getElementById('sysinfo').textContent = txt;
    } catch {
        document.getElementById('sysinfo').textContent = 'system info unavailable';
    }
}

loadSysInfo();
setInterval(loadSysInfo, 5000);


</script>
<div id=""sysinfo""
     style=""
        position: fixed;
        bottom: 0;
        left: 0;
        right: 0;
        background: #111;
        color: #aaa;
        font-size: 12px;
        padding: 4px 10px;
        text-align: center;
        border-top: 1px solid #333;
     "">
    loading system info...
</div>


</body>
</html>
");
});

        // ---------- API ----------
        app.MapGet("/status", async c =>
        {
            // The page's login treats any status other than 401 as success, so this check is what
            // rejects a wrong password.
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }

            // The page styles the status as stopped only when this text is exactly "stopped".
            await c.Response.WriteAsync(_mainForm.ExternalGetPlayMode());
        });

        app.MapGet("/start", async c =>
        {
            // Start, stop, next and updatescheduler return 403 both for unknown passwords and for
            // Live_DJ, with no separate 401.
            if (GetUserRole(c) != WebUserRole.Admin)
            {
                c.Response.StatusCode = 403;
                return;
            }
            _mainForm.ExternalStart();
            await c.Response.WriteAsync("OK");
        });

        app.MapGet("/stop", async c =>
        {
            if (GetUserRole(c) != WebUserRole.Admin)
            {
                c.Response.StatusCode = 403;
                return;
            }
            _mainForm.ExternalStop();
            await c.Response.WriteAsync("OK");
        });

        app.MapGet("/next", async c =>
        {
            if (GetUserRole(c) != WebUserRole.Admin)
            {
                c.Response.StatusCode = 403;
                return;
            }
            _mainForm.ExternalNext();
            await c.Response.WriteAsync("OK");
        });

        app.MapGet("/scheduler", async c =>
        {
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }
            // Items are joined with newlines, and the page shows them as-is in a pre block.
            await c.Response.WriteAsync(string.Join("\n", _mainForm.ExternalGetNextSchedulerItems()));
        });

        app.MapGet("/updatescheduler", async c =>
        {
            if (GetUserRole(c) != WebUserRole.Admin)
            {
                c.Response.StatusCode = 403;
                return;
            }
            _mainForm.ExternalUpdateScheduler();
            await c.Response.WriteAsync("OK");
        });

        app.MapGet("/livestart", async c =>
        {
            // Live start and stop need only a known password, so Live_DJ users can use them.
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }
            _mainForm.ExternalStartLiveStream();
            await c.Response.WriteAsync("OK");
            // The name is looked up after the reply is sent, so the caller gets OK before the log
            // entry is written.
            var userName = GetUserNameFromContext(c);

RadioAutomation.Logger.Log(
    "Info",
    $"Start stream by User: {userName}",       // EN
    $"Start stream door Gebruiker: {userName}" // NL
);
        });

        app.MapGet("/livestop", async c =>
        {
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }
            _mainForm.ExternalStopLiveStream();
            await c.Response.WriteAsync("OK");
            var userName = GetUserNameFromContext(c);

            RadioAutomation.Logger.Log(
                "Info",
                $"Stop stream by User: {userName}",       // EN
                $"Stop stream door Gebruiker: {userName}" // NL
            );
        });

        app.MapGet("/nowplaying", async c =>
        {
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }

            await c.Response.WriteAsync(_mainForm.ExternalNowPlaying());
        });

        app.MapGet("/role", async c =>
{
    // Because this goes through GetUserRole, the page's regular /role call is what keeps the
    // caller listed as active.
    var role = GetUserRole(c);
    if (role == WebUserRole.None)
    {
        c.Response.StatusCode = 401;
        return;
    }
    await c.Response.WriteAsync(role.ToString());
        });
        app.MapGet("/activeusers", async c =>
        {
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }

            var users = GetActiveUsers();
            await c.Response.WriteAsync(string.Join("\n", users));
        });
        app.MapGet("/streaminfo", async c =>
        {
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }

            bool enabled = Settings.Default.WebStreamEnabled;
            string? url = Settings.Default.WebStreamUrl;

            // An empty body tells the page to hide the player and clear the audio source.
            if (!enabled || string.IsNullOrWhiteSpace(url))
            {
                await c.Response.WriteAsync("");
                return;
            }

            await c.Response.WriteAsync(url);
        });
        app.MapGet("/vumeter", async c =>
        {
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }

            // Only the first two values of the tuple are sent.
            var (l, r, _, _) = _mainForm.ExternalGetVuMeter();

            // InvariantCulture keeps '.' as the decimal separator, which the page's parseFloat
            // needs. With a comma, "0,5" would parse as 0.
            string outL = l.ToString(CultureInfo.InvariantCulture);
            string outR = r.ToString(CultureInfo.InvariantCulture);
            await c.Response.WriteAsync($"{outL};{outR}");
        });
        app.MapGet("/chat", async c =>
        {
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }

            string chat;
            // This is the same lock object /chat/send holds while changing the list and the file.
            lock (_chatMessages)
                chat = string.Join("\n", _chatMessages);
            await c.Response.WriteAsync(chat);
        });
        app.MapGet("/chat/send", async c =>
        {
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                await c.Response.WriteAsync("Niet ingelogd / not logged in");
                return;
            }

            // The raw header string is the key for all flood tables, so users sharing a default
            // password share one flood state.
            var pw = c.Request.Headers["X-Password"].ToString();
            var now = DateTime.Now;

            // Anti-flood / anti-ban
            if (_chatBlockedUntil.TryGetValue(pw, out var blocked))
            {
                // Remaining seconds are truncated, so 12.8 s left is reported as 12s.
                if (now < blocked)
                {
                    int sec = (int)(blocked - now).TotalSeconds;
                    await c.Response.WriteAsync($"Je bent tijdelijk geblokkeerd / temperary banned ({sec}s)");
                    return;
                }
                // An expired block is dropped, and the send continues to the rate check.
                _chatBlockedUntil.Remove(pw);
            }

            // _lastChatTime advances only on accepted sends, so each rejected send is measured
            // from the last accepted one. Example: accepted at 0 s, then sends at 0.1, 0.2 and 0.3
            // s give counts 1, 2 and 3, and the third sets a 30 s block. A send at 0.6 s would
            // instead be accepted and reset the count.
            if (_lastChatTime.TryGetValue(pw, out var last))
            {
                double diff = (now - last).TotalSeconds;
                if (diff < 0.5)
                {
                    // FloodCount ophogen
                    _chatFloodCount[pw] = _chatFloodCount.TryGetValue(pw, out int fc) ? fc + 1 : 1;

                    // Reaching 3 blocks the sender for 30 seconds and resets the count, so the
                    // next offence after the block starts counting from 1.
                    if (_chatFloodCount[pw] >= 3) // bv. 3x bijna flood-check
                    {
                        _chatBlockedUntil[pw] = now.AddSeconds(30);
                        _chatFloodCount.Remove(pw); // reset floodcount
                        await c.Response.WriteAsync("Te vaak te snel / to fast → 30s geblokkeerd / ban");
                        return;
                    }

                    // normale anti-flood melding
                    await c.Response.WriteAsync("Te snel, wacht even / to fast slow down");
                    return;
                }
            }

            // geen flood → floodcount resetten
            _chatFloodCount.Remove(pw);
            // This is recorded before the message is checked, so an empty send still counts as the
            // last send time.
            _lastChatTime[pw] = now;

            // Verzend logica
            var userName = GetUserNameFromContext(c);
            var msg = c.Request.Query["msg"].ToString();
            // An empty or whitespace message ends with an empty 200 body, which the page's
            // sendChat treats as success.
            if (string.IsNullOrWhiteSpace(msg)) return;

            // Several senders and readers can be here at once, so the list and its file are
            // changed under one lock.
            lock (_chatMessages)
            {
                // The HH:mm prefix gives the fixed five characters plus a space that the page's
                // parser skips.
                _chatMessages.Add($"{DateTime.Now:HH:mm} {userName}: {msg}");
                // Capped at 50 by dropping the oldest line, the same limit Start applies when
                // reloading.
                if (_chatMessages.Count > 50)
                    _chatMessages.RemoveAt(0);

                // The whole list is rewritten on each message, inside the lock, so the file
                // matches the in-memory list after every send.
                File.WriteAllLines("chat.txt", _chatMessages);
            }
            await c.Response.WriteAsync("OK");
        });
        app.MapGet("/whoami", async c =>
        {
            if (!IsAuthorized(c))
            {
                c.Response.StatusCode = 401;
                return;
            }

            string name = GetUserNameFromContext(c); // gebruik je bestaande helper
            await c.Response.WriteAsync(name);
        });
        // This endpoint has no password check, and the page calls it without the header.
        app.MapGet("/sysinfo", async c =>
        {
            // versie van hoofdprogramma
            string appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "?";

            // cpu cores
            string cores = Environment.ProcessorCount.ToString() + " cores";

            // geheugen verbruik (rough)
            long mem = Process.GetCurrentProcess().WorkingSet64;
            // Integer division truncates, so 157,286,400 bytes gives "150 MB RAM".
            string ram = (mem / 1024 / 1024).ToString() + " MB RAM";

            // systeem info
            string os = Environment.OSVersion.VersionString;

            // emu project naam + versie
            string projectName = Application.ProductName; // "RadioMixerAutomation"
            // A missing assembly version shows as "?".
            string projectVer = projectName + " Build: " + appVersion;

            var txt = $"{projectVer} | {os} | {cores} | {ram}";

            await c.Response.WriteAsync(txt);
        });

        // Start launches the host without blocking, unlike Run, so this method returns to its
        // caller. _app is assigned only afterwards.
        app.Start();
        _app = app;
    }

    /// <summary>
    /// A second call does nothing, because _app is null after the first.
    /// </summary>
    public async Task StopAsync()
    {
        if (_app != null)
        {
            await _app.StopAsync();
            _app = null;
        }
    }
    /// <summary>
    /// Start rebuilds every route and re-reads the port and chat.txt, so a changed WebPort takes
    /// effect. The login and flood tables are fields of this instance and carry over. The chat list
    /// is replaced only if chat.txt exists.
    /// </summary>
    public async Task RestartAsync(MainForm mainForm)
    {
        await StopAsync();
        Start(mainForm, Users);
    }

}
