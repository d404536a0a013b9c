// Stands in for an ESU platform-2 command station (SOLDERA SmartBox or ESU ECoS 2) on its network
// interface. It speaks ESU's text protocol: a request line `verb(id, option[value], ...)` is
// answered by a block `<REPLY request>`, one line per result, `<END code (text)>`. It keeps its
// objects (base object 1, locomotives under manager 10, accessories under manager 11) and answers
// get, set, queryObjects, create, request, release and help from them; a locomotive also keeps the
// functions switched on by set(id, func[n,state]), and reports each state it is driven to. The
// error codes are this stand-in's own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Devices.EsuPlatform2
{
    public class EsuPlatform2Device : TcpLineDevice
    {
        private const int LocomotiveManager = 10;
        private const int AccessoryManager = 11;

        private static readonly string[] LocomotiveOptions = { "name", "addr", "protocol", "speed", "dir" };
        private static readonly string[] AccessoryOptions = { "name1", "name2", "name3", "addr", "protocol", "state" };
        private static readonly Dictionary<string, int> NumberLimits = new Dictionary<string, int> { ["addr"] = 10239, ["speed"] = 127, ["dir"] = 1, ["state"] = 1 };

        private sealed class EsuObject
        {
            public int Id;
            public int Manager;
            public string[] OptionNames;
            public Dictionary<string, string> Values = new Dictionary<string, string>();
            public int ControlledBy;
            public SortedSet<int> Functions = new SortedSet<int>();
        }

        private sealed class Failure : Exception
        {
            public int Code;

            public Failure(int code, string text) : base(text)
            {
                Code = code;
            }
        }

        private sealed class Arg
        {
            public string Name;
            public string Value;
        }

        private readonly object sync = new object();
        private readonly SortedDictionary<int, EsuObject> objects = new SortedDictionary<int, EsuObject>();
        private readonly string model;
        private bool running = true;

        public bool Running => running;

        /// <summary>Each state a locomotive is driven to: its address, speed, direction and functions.</summary>
        public event Action<string> Reported;

        /// <summary>
        /// model is what the base object reports first in its info: "SmartBox" or "ECoS2".
        /// </summary>
        public EsuPlatform2Device(string model)
        {
            this.model = model;
        }

        protected override string Answer(int session, string line)
        {
            var lines = new List<string>();
            int code = 0;
            string text = "OK";
            try
            {
                Match match = Regex.Match(line, @"^(\w*)\s*\((.*)\)$");
                if (!match.Success)
                {
                    throw new Failure(13, "syntax error");
                }
                List<Arg> args = SplitArgs(match.Groups[2].Value);
                if (args.Count == 0 || args[0].Value != null || !int.TryParse(args[0].Name, out int id))
                {
                    throw new Failure(11, "unknown object");
                }
                lock (sync)
                {
                    Run(session, match.Groups[1].Value, id, args.Skip(1).ToList(), lines);
                }
            }
            catch (Failure failure)
            {
                lines.Clear();
                code = failure.Code;
                text = failure.Message;
            }
            var reply = new StringBuilder("<REPLY " + line + ">\n");
            foreach (string l in lines)
            {
                reply.Append(l).Append('\n');
            }
            return reply.Append("<END " + code + " (" + text + ")>").ToString();
        }

        protected override void SessionClosed(int session)
        {
            lock (sync)
            {
                foreach (EsuObject o in objects.Values.Where(o => o.ControlledBy == session))
                {
                    o.ControlledBy = 0;
                }
            }
        }

        private void Run(int session, string verb, int id, List<Arg> args, List<string> lines)
        {
            switch (verb)
            {
                case "get":
                    if (id == 1)
                    {
                        foreach (Arg arg in args)
                        {
                            if (arg.Name == "info")
                            {
                                lines.Add("1 " + model);
                                // These three versions are fixed here for both models, whereas the
                                // real station reports its own protocol, application and hardware
                                // versions.
                                lines.Add("1 ProtocolVersion[0.5]");
                                lines.Add("1 ApplicationVersion[1.0.0]");
                                lines.Add("1 HardwareVersion[1.0]");
                            }
                            else if (arg.Name == "status")
                            {
                                lines.Add("1 status[" + (running ? "GO" : "STOP") + "]");
                            }
                            else
                            {
                                throw new Failure(12, "unknown option");
                            }
                        }
                        return;
                    }
                    EsuObject item = Managed(id);
                    CheckOptions(item.OptionNames, args);
                    lines.Add(Render(item, args));
                    return;
                case "queryObjects":
                    string[] names = ManagerOptions(id);
                    CheckOptions(names, args);
                    lines.AddRange(objects.Values.Where(o => o.Manager == id).Select(o => Render(o, args)));
                    return;
                case "create":
                    var created = new EsuObject { Manager = id, OptionNames = ManagerOptions(id) };
                    created.Id = Math.Max(id == LocomotiveManager ? 1000 : 20000, objects.Values.Where(o => o.Manager == id).Select(o => o.Id + 1).DefaultIfEmpty(0).Max());
                    foreach (string name in created.OptionNames)
                    {
                        created.Values[name] = NumberLimits.ContainsKey(name) ? "0" : (name == "protocol" ? "DCC28" : "");
                    }
                    Assign(created, args.Where(a => a.Name != "append").ToList());
                    objects[created.Id] = created;
                    lines.Add(id + " id[" + created.Id + "]");
                    return;
                case "set":
                    if (id == 1)
                    {
                        if (args.Count != 1 || (args[0].Name != "go" && args[0].Name != "stop"))
                        {
                            throw new Failure(12, "unknown option");
                        }
                        running = args[0].Name == "go";
                        return;
                    }
                    EsuObject target = Managed(id);
                    if (target.ControlledBy != session)
                    {
                        throw new Failure(25, "no control");
                    }
                    Assign(target, args);
                    if (target.Manager == LocomotiveManager)
                    {
                        Reported?.Invoke($"Loco {target.Values["addr"]}: speed {target.Values["speed"]} {(target.Values["dir"] == "1" ? "backward" : "forward")}, functions on {(target.Functions.Any() ? string.Join(" ", target.Functions.Select(f => "F" + f)) : "-")}");
                    }
                    return;
                case "request":
                case "release":
                    EsuObject controlled = Managed(id);
                    // This stub accepts only control, with or without force. The ECoS protocol
                    // also has request(id, view), after which the station pushes an <EVENT id>
                    // block whenever the object changes. This stub refuses view with code 12 and
                    // never sends an event.
                    if (args.Count == 0 || args[0].Name != "control" || args.Skip(1).Any(a => a.Name != "force"))
                    {
                        throw new Failure(12, "unknown option");
                    }
                    if (verb == "release")
                    {
                        if (controlled.ControlledBy != session)
                        {
                            throw new Failure(25, "no control");
                        }
                        controlled.ControlledBy = 0;
                        return;
                    }
                    if (controlled.ControlledBy != 0 && controlled.ControlledBy != session && args.Count == 1)
                    {
                        throw new Failure(26, "object locked");
                    }
                    controlled.ControlledBy = session;
                    return;
                case "help":
                    if (id == 1)
                    {
                        lines.Add("1 verbs[get,set,help]");
                        lines.Add("1 options[info,status,go,stop]");
                    }
                    else if (id == LocomotiveManager || id == AccessoryManager)
                    {
                        lines.Add(id + " verbs[queryObjects,create,help]");
                        lines.Add(id + " options[" + string.Join(",", ManagerOptions(id)) + ",append]");
                    }
                    else
                    {
                        lines.Add(id + " verbs[get,set,request,release,help]");
                        lines.Add(id + " options[" + string.Join(",", Managed(id).OptionNames) + "]");
                    }
                    return;
                default:
                    throw new Failure(10, "unknown command");
            }
        }

        private EsuObject Managed(int id)
        {
            if (!objects.TryGetValue(id, out EsuObject item))
            {
                throw new Failure(11, "unknown object");
            }
            return item;
        }

        private static string[] ManagerOptions(int id)
        {
            switch (id)
            {
                case LocomotiveManager:
                    return LocomotiveOptions;
                case AccessoryManager:
                    return AccessoryOptions;
                default:
                    throw new Failure(11, "unknown object");
            }
        }

        private static void CheckOptions(string[] names, List<Arg> args)
        {
            if (args.Any(a => a.Value != null || !names.Contains(a.Name)))
            {
                throw new Failure(12, "unknown option");
            }
        }

        /// <summary>
        /// Checks every value before it stores any, so a refused line changes nothing.
        /// </summary>
        private static void Assign(EsuObject item, List<Arg> args)
        {
            foreach (Arg arg in args)
            {
                if (arg.Name == "func" && item.Manager == LocomotiveManager)
                {
                    // func[n,state]: function 0 to 31, state 0 or 1.
                    if (!Regex.IsMatch(arg.Value ?? "", @"^([12]?\d|3[01]),[01]$"))
                    {
                        throw new Failure(14, "wrong value");
                    }
                    continue;
                }
                if (!item.OptionNames.Contains(arg.Name) || arg.Value == null)
                {
                    throw new Failure(12, "unknown option");
                }
                if (NumberLimits.TryGetValue(arg.Name, out int limit) && (!int.TryParse(arg.Value, out int number) || number < 0 || number > limit))
                {
                    throw new Failure(14, "wrong value");
                }
            }
            foreach (Arg arg in args)
            {
                if (arg.Name == "func")
                {
                    string[] function = arg.Value.Split(',');
                    if (function[1] == "1") item.Functions.Add(int.Parse(function[0])); else item.Functions.Remove(int.Parse(function[0]));
                    continue;
                }
                item.Values[arg.Name] = arg.Value;
            }
        }

        private static string Render(EsuObject item, List<Arg> args)
        {
            var line = new StringBuilder(item.Id.ToString());
            foreach (Arg arg in args)
            {
                string value = item.Values[arg.Name];
                bool quoted = arg.Name.StartsWith("name");
                line.Append(' ').Append(arg.Name).Append('[').Append(quoted ? "\"" + value.Replace("\"", "\"\"") + "\"" : value).Append(']');
            }
            return line.ToString();
        }

        /// <summary>
        /// Splits `a, b[1], c["x, y"]` at the commas outside brackets and quotes; a quote inside a
        /// quoted value is doubled.
        /// </summary>
        private static List<Arg> SplitArgs(string text)
        {
            var pieces = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            foreach (char c in text)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && c == '[')
                {
                    depth++;
                }
                else if (!quoted && c == ']')
                {
                    depth--;
                }
                else if (!quoted && depth == 0 && c == ',')
                {
                    pieces.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            if (quoted || depth != 0)
            {
                throw new Failure(13, "syntax error");
            }
            if (current.ToString().Trim().Length > 0 || pieces.Count > 0)
            {
                pieces.Add(current.ToString());
            }
            var args = new List<Arg>();
            foreach (string piece in pieces.Select(p => p.Trim()))
            {
                Match match = Regex.Match(piece, @"^(\w+)(?:\[(.*)\])?$");
                if (!match.Success)
                {
                    throw new Failure(13, "syntax error");
                }
                string value = match.Groups[2].Success ? match.Groups[2].Value : null;
                if (value != null && value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\""))
                {
                    value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
                }
                args.Add(new Arg { Name = match.Groups[1].Value, Value = value });
            }
            return args;
        }
    }
}
