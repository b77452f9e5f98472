// The start: plays the Unity player's part. Registers the scenes, loads scene 0 and runs one frame after each
// command read from standard input (see README.md); the end of input ends the run.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Lets the reflection below reach private and static members as well as public instance ones.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    public static void Main()
    {
        // Invariant culture for this thread and for threads made later, so "0.5" parses and floats
        // print the same under any machine locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Player.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped, and no frame runs for them.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // A failing command only prints its error, and the frame below still runs; errors
            // thrown inside a reflected call arrive wrapped in TargetInvocationException, so the
            // inner one is printed.
            try { Run(line); }
            catch (Exception e) { Console.Error.WriteLine(e is TargetInvocationException t ? t.InnerException : e); }
            Player.Frame();
        }
    }

    static void Run(string line)
    {
        // Splits at the first space only: the command word, then everything after it as one
        // string.
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "key": Player.Press(Enum.Parse<KeyCode>(rest)); return;
            case "wait": Player.Wait(float.Parse(rest)); return;
            case "scene":
                var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                Console.WriteLine(scene.buildIndex + " " + scene.name);
                return;
            case "show":
                Resolve(rest, out object owner, out MemberInfo member);
                Console.WriteLine(rest + " = " + Format(Get(owner, member)));
                return;
            case "set":
                // The first word is the member path; the value is the remainder and may hold
                // spaces, or is empty when missing.
                string[] pv = rest.Split(' ', 2);
                Resolve(pv[0], out owner, out member);
                Set(owner, member, pv.Length > 1 ? pv[1] : "");
                return;
            case "press":
                // The member must hold a Button; its onClick listeners run as if it had been
                // clicked.
                Resolve(rest, out owner, out member);
                ((Button)Get(owner, member)).onClick.Invoke();
                return;
        }
        // Any other word is Type.Method, split at the last dot: "GameManger.ChoesPlayer 1" gives
        // type GameManger, method ChoesPlayer and one argument "1".
        int dot = words[0].LastIndexOf('.');
        Type type = Find(words[0].Substring(0, dot));
        string name = words[0].Substring(dot + 1);
        string[] args = rest.Length == 0 ? new string[0] : rest.Split(' ');
        // An overload whose parameter count matches the argument count wins; otherwise the first
        // one whose required parameters all get an argument is used.
        var method = type.GetMethods(All).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length)
            ?? type.GetMethods(All).FirstOrDefault(m => m.Name == name && m.GetParameters().Count(p => !p.HasDefaultValue) <= args.Length)
            ?? throw new MissingMethodException(type.Name, name);
        var ps = method.GetParameters();
        // The last parameter receives all leftover words joined by spaces, so for (string a,
        // string b) the input "x y z" gives a = "x" and b = "y z"; parameters without an argument
        // take their default.
        object[] values = ps.Select((p, i) => i < args.Length ? Convert(i == ps.Length - 1 ? string.Join(" ", args.Skip(i)) : args[i], p.ParameterType) : p.DefaultValue).ToArray();
        object target = method.IsStatic ? null : Live(type);
        object result = method.Invoke(target, values);
        // A returned IEnumerator is started as a coroutine on the target, or on the live instance
        // when the method is static; any other non-void result is printed.
        if (result is IEnumerator routine) ((MonoBehaviour)(target ?? Live(type))).StartCoroutine(routine);
        else if (method.ReturnType != typeof(void)) Console.WriteLine(words[0] + " = " + Format(result));
    }

    static Type Find(string name) { return Type(name) ?? throw new TypeLoadException("no type " + name); }

    static Type Type(string name)
    {
        return new[] { typeof(Uimanager).Assembly, typeof(Player).Assembly }.Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
    }

    static object Live(Type type) { return Player.Find(type) ?? throw new InvalidOperationException("no live " + type.Name); }

    /// <summary>Type.member[.member…], each member optionally indexed as member[i].</summary>
    static void Resolve(string path, out object owner, out MemberInfo member)
    {
        string[] parts = path.Split('.');
        // Takes the shortest dotted prefix that names a type and leaves at least one part for
        // members: in "Uimanager.qualityDrop.value" the type is Uimanager.
        int first = 1;
        while (first < parts.Length - 1 && Type(string.Join(".", parts.Take(first))) == null) first++;
        Type type = Find(string.Join(".", parts.Take(first)));
        owner = null;
        member = null;
        for (int i = first; i < parts.Length; i++)
        {
            var m = Regex.Match(parts[i], @"^([^\[]+)(?:\[(\d+)\])?$");
            // From the second member on, the owner is the previous member's value, and the member
            // is looked up on that value's runtime type.
            if (i > first) { owner = Get(owner, member); type = owner.GetType(); }
            member = (MemberInfo)type.GetField(m.Groups[1].Value, All) ?? type.GetProperty(m.Groups[1].Value, All) ?? throw new MissingMemberException(type.Name, m.Groups[1].Value);
            // The first member, if not static, is read from the live instance.
            if (i == first && !IsStatic(member)) owner = Live(type);
            // An index like options[2] replaces the owner with that element and clears the member,
            // so Get returns the element itself.
            if (m.Groups[2].Success) { owner = ((IList)Get(owner, member))[int.Parse(m.Groups[2].Value)]; member = null; type = owner.GetType(); }
        }
    }

    static bool IsStatic(MemberInfo m) { return m is FieldInfo f ? f.IsStatic : ((PropertyInfo)m).GetMethod.IsStatic; }

    static object Get(object owner, MemberInfo member)
    {
        if (member == null) return owner;
        return member is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
    }

    /// <summary>Typing into an InputField or Text, switching a Toggle, moving a Slider, or setting a plain value.</summary>
    static void Set(object owner, MemberInfo member, string value)
    {
        // InputField, Text, Toggle and Slider are changed through their own value property instead
        // of replacing the member that holds them.
        object current = Get(owner, member);
        switch (current)
        {
            case InputField input: input.text = value; return;
            case Text text: text.text = value; return;
            case Toggle toggle: toggle.isOn = bool.Parse(value); return;
            case Slider slider: slider.value = float.Parse(value); return;
        }
        Type type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
        if (member is FieldInfo fi) fi.SetValue(owner, Convert(value, type));
        else ((PropertyInfo)member).SetValue(owner, Convert(value, type));
    }

    static object Convert(string value, Type type)
    {
        // Strings pass through, enums parse by name, a type with an implicit operator is built
        // from its operand converted first, and anything else goes through ChangeType.
        if (type == typeof(string)) return value;
        if (type.IsEnum) return Enum.Parse(type, value);
        var implicitFrom = type.GetMethods().FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type);
        if (implicitFrom != null) return implicitFrom.Invoke(null, new[] { Convert(value, implicitFrom.GetParameters()[0].ParameterType) });
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static string Format(object value)
    {
        switch (value)
        {
            case null: return "null";
            case string s: return s;
            // A destroyed Unity object compares equal to null, so it prints as null.
            case UnityEngine.Object o: return o == null ? "null" : o.ToString();
            case JsonData j: return j.ToJson();
            // Strings are matched above, so only other collections are printed element by element,
            // recursively.
            case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        }
        Type t = value.GetType();
        // Value types and types in a namespace print with ToString; other classes are written as
        // JSON by LitJson.
        if (t.IsPrimitive || t.IsEnum || t.IsValueType || t.Namespace != null) return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        return JsonMapper.ToJson(value);
    }
}
