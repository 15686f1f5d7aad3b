// The engine reloads scripts' static fields with each play; one process running scene after
// scene (the tests) puts them back to what they were before the first scene instead.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

static class GameStatics
{
	static List<(FieldInfo field, object value)> saved;

	public static void Restore()
	{
		const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		IEnumerable<FieldInfo> fields = typeof(combatmaster).Assembly.GetTypes()
			.Where(t => t.Namespace == null && !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(statics | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (saved == null) saved = fields.Select(f => (f, Copy(f.GetValue(null)))).ToList();
		foreach (var (field, value) in saved) field.SetValue(null, Copy(value));
	}

	static object Copy(object v) => v is Array a ? a.Clone() : v;
}
