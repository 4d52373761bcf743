// Stand-in for ReactiveUI.Fody: rewrites [Reactive] setters and [ObservableAsProperty] getters of the built assembly.
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

namespace ReactiveUI.Fody;

public class ModuleWeaver : BaseModuleWeaver
{
    private const string Helpers = "ReactiveUI.Fody.Helpers.";

    public override IEnumerable<string> GetAssembliesForScanning() => new[] { "ReactiveUI" };

    public override void Execute()
    {
        foreach (var type in ModuleDefinition.GetTypes().ToList())
        {
            foreach (var property in type.Properties.ToList())
            {
                if (HasAttribute(property, Helpers + "ReactiveAttribute"))
                    WeaveReactive(type, property);
                if (HasAttribute(property, Helpers + "ObservableAsPropertyAttribute"))
                    WeaveObservableAsProperty(type, property);
            }
        }
    }

    // set => this.RaiseAndSetIfChanged(ref <Name>k__BackingField, value, "Name");
    // Properties with a written setter are left as they are.
    private void WeaveReactive(TypeDefinition type, PropertyDefinition property)
    {
        var backingField = type.Fields.FirstOrDefault(f => f.Name == $"<{property.Name}>k__BackingField");
        // A [Reactive] property with no setter is skipped silently here, where ReactiveUI.Fody
        // reports a build error for it.
        if (backingField == null || property.SetMethod == null)
            return;
        if (!IsReactiveObject(type))
        {
            WriteError($"[Reactive] {type.FullName}.{property.Name}: the class does not implement ReactiveUI.IReactiveObject.");
            return;
        }

        var self = SelfType(type);
        var raiseAndSet = FindTypeDefinition("ReactiveUI.IReactiveObjectExtensions").Methods
            .Single(m => m.Name == "RaiseAndSetIfChanged" && m.Parameters.Count == 4);
        var call = new GenericInstanceMethod(ModuleDefinition.ImportReference(raiseAndSet));
        call.GenericArguments.Add(self);
        call.GenericArguments.Add(property.PropertyType);

        var il = ResetBody(property.SetMethod);
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldflda, new FieldReference(backingField.Name, backingField.FieldType, self));
        il.Emit(OpCodes.Ldarg_1);
        il.Emit(OpCodes.Ldstr, property.Name);
        il.Emit(OpCodes.Call, call);
        il.Emit(OpCodes.Pop);
        il.Emit(OpCodes.Ret);
    }

    // get => NameHelper == null ? default : NameHelper.Value;  NameHelper is set by ToPropertyEx.
    private void WeaveObservableAsProperty(TypeDefinition type, PropertyDefinition property)
    {
        if (property.GetMethod == null || !property.GetMethod.HasBody)
            return;

        var helperDefinition = FindTypeDefinition("ReactiveUI.ObservableAsPropertyHelper`1");
        var helperInstance = ModuleDefinition.ImportReference(helperDefinition).MakeGenericInstanceType(property.PropertyType);
        var field = new FieldDefinition(property.Name + "Helper", FieldAttributes.Private, helperInstance);
        type.Fields.Add(field);
        var getValue = ModuleDefinition.ImportReference(helperDefinition.Properties.Single(p => p.Name == "Value").GetMethod);
        getValue = new MethodReference(getValue.Name, getValue.ReturnType, helperInstance) { HasThis = true };

        var getter = property.GetMethod;
        var il = ResetBody(getter);
        var result = new VariableDefinition(property.PropertyType);
        getter.Body.Variables.Add(result);
        getter.Body.InitLocals = true;
        var hasHelper = il.Create(OpCodes.Callvirt, getValue);
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldfld, new FieldReference(field.Name, field.FieldType, SelfType(type)));
        il.Emit(OpCodes.Dup);
        il.Emit(OpCodes.Brtrue_S, hasHelper);
        il.Emit(OpCodes.Pop);
        il.Emit(OpCodes.Ldloca_S, result);
        il.Emit(OpCodes.Initobj, property.PropertyType);
        il.Emit(OpCodes.Ldloc, result);
        il.Emit(OpCodes.Ret);
        il.Append(hasHelper);
        il.Emit(OpCodes.Ret);
    }

    private static ILProcessor ResetBody(MethodDefinition method)
    {
        method.Body.Instructions.Clear();
        method.Body.Variables.Clear();
        method.Body.ExceptionHandlers.Clear();
        method.DebugInformation.SequencePoints.Clear();
        method.DebugInformation.Scope = null;
        return method.Body.GetILProcessor();
    }

    // The type as its own members see it: Foo<T> inside a generic Foo<T>.
    private static TypeReference SelfType(TypeDefinition type) =>
        type.HasGenericParameters ? type.MakeGenericInstanceType(type.GenericParameters.ToArray()) : type;

    private static bool HasAttribute(PropertyDefinition property, string fullName) =>
        property.CustomAttributes.Any(a => a.AttributeType.FullName == fullName);

    private static bool IsReactiveObject(TypeDefinition type)
    {
        for (var t = type; t != null; t = t.BaseType?.Resolve())
        {
            if (t.Interfaces.Any(i => i.InterfaceType.FullName == "ReactiveUI.IReactiveObject"))
                return true;
        }
        return false;
    }
}
