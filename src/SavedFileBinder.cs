using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

// What SaveLoad.LoadFile lets a file build: the game's own saved classes and the plain values and lists they hold.
// Any other type named in a file is refused before it is made, and the file reads as unreadable.
public class SavedFileBinder : SerializationBinder {

    public override Type BindToType(string assemblyName, string typeName) {
        // The lookup returns null for a type it cannot find, so an unknown name is refused rather
        // than thrown out here.
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !IsSavedType(type)) throw new SerializationException("A saved file may not hold " + typeName);
        return type;
    }

    static bool IsSavedType(Type type) {
        if (type.IsArray) return IsSavedType(type.GetElementType());
        // List<T> is the only generic allowed; a Dictionary is refused even of saved types.
        if (type.IsGenericType) return type.GetGenericTypeDefinition() == typeof(List<>) && IsSavedType(type.GetGenericArguments()[0]);
        // Enums and structs from other assemblies, and decimal, are refused.
        return type.Assembly == typeof(SaveLoad).Assembly || type.IsPrimitive || type == typeof(string) || type == typeof(DateTime);
    }
}
