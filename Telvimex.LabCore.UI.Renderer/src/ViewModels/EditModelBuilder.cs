/*
 * Builds, at run time, a proxy type for a model type T that derives from CachedModel<T>, caches it
 * per T, and creates an instance wrapping a given model. CreateEditModel first describes the
 * interfaces and properties to reproduce, then defines the type and its constructor. It next emits
 * property accessors that send each read and write to the base class's GetValue and SetValue,
 * passing the model's own accessor MethodInfo. Last, it emits forwarders that call the wrapped
 * Model for interface methods no accessor covered. Class models have their properties and
 * interfaces mirrored, while interface models are implemented directly together with their base
 * interfaces. Validation attributes are re-created on the proxy properties when a fitting
 * attribute constructor is found.
 */
namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Reflection.Emit;
    using Telvimex.LabCore.Tracing;

    /// <summary>
    /// Helper class to create an edit model on the fly.
    /// </summary>
    /// <remarks>
    /// To avoid PropertyChanged etc, the properties are replicated to a new dynamic type and the property setter added to a dictionary HashSet.
    /// In the end, the modified properties are simply compared to the ones found in the dictionary.
    /// </remarks>
    internal static class EditModelBuilder
    {
        /// <summary>
        /// Accessor attributes used for interface models. The FamANDAssem and Family bits together
        /// form the Public access value, and VtableLayoutMask is the NewSlot bit. Virtual plus
        /// Final lets the accessor be bound to an interface member with DefineMethodOverride.
        /// </summary>
        private const MethodAttributes AccessorMethodAttributes = MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.VtableLayoutMask | MethodAttributes.Virtual | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final;
        private const TypeAttributes GeneratedTypeAttributes = TypeAttributes.Public | TypeAttributes.BeforeFieldInit | TypeAttributes.AutoClass;
        private const string CannotConstructAnObjectWithTwoPropertiesOfTheSameName = "Cannot construct an object with two properties of the same name \"{0}\".";
        /// <summary>
        /// One dynamic module and assembly, created in the static constructor, hold every generated
        /// proxy type.
        /// </summary>
        private static ModuleBuilder moduleBuilder;
        private static AssemblyBuilder assemblyBuilder;

        /// <summary>
        /// Maps each model type to its generated proxy so a type is emitted only once; the
        /// dictionary is also the lock object in CreateEditModel.
        /// </summary>
        private static Dictionary<Type, Type> cache;
        private static ITracer tracer;

        static EditModelBuilder()
        {
            cache = new Dictionary<Type, Type>();
            AppDomain currentDomain = AppDomain.CurrentDomain;
            string name = typeof(EditModelBuilder).Namespace;
            var assName = new AssemblyName(name);
            // Run access makes the assembly non-collectible, so generated proxy types stay loaded
            // for the life of the process.
            assemblyBuilder = currentDomain.DefineDynamicAssembly(assName, AssemblyBuilderAccess.Run);
            moduleBuilder = assemblyBuilder.DefineDynamicModule(name + ".dll");
            tracer = Tracer.Create(typeof(EditModelBuilder));
        }

        /// <summary>
        /// Working data for one proxy. MandatoryMethods starts as every method of every implemented
        /// interface and shrinks as accessors claim entries, so whatever remains gets a forwarder.
        /// Mapping is filled only for class models and links each class method to the interface
        /// methods it implements. Properties lists what to replicate.
        /// </summary>
        private class ClassDescription
        {
            public List<MethodInfo> MandatoryMethods { get; set; }

            public Dictionary<MethodInfo, List<MethodInfo>> Mapping { get; set; }

            public List<PropertyInfo> Properties { get; set; }
        }

        /// <summary>
        /// Pairs an attribute property with the non-default value read from the attribute instance.
        /// </summary>
        private class PropertyValue
        {
            public PropertyInfo Property { get; set; }

            public object Value { get; set; }
        }

        /// <summary>
        /// Creates the edit model.
        /// </summary>
        /// <typeparam name="T">Model type</typeparam>
        /// <param name="model">The model.</param>
        /// <returns>The Edit model</returns>
        internal static CachedModel<T> CreateEditModel<T>(T model = null)
            where T : class
        {
            Type type = typeof(T);

            Type editModelType;
            // Lookup, generation and insertion all run under the lock, so concurrent callers never
            // build the same proxy twice. If a generation step throws, nothing is cached and a
            // later call retries.
            lock (cache)
            {
                if (!cache.TryGetValue(type, out editModelType))
                {
                    Type baseType = typeof(CachedModel<>).MakeGenericType(type);
                    bool replicateStructure = CanReplicateStructure(type);
                    IEnumerable<Type> interfaces = GetImplementingInterfaces(type, replicateStructure);
                    ClassDescription description = GenerateClassDescription(type, replicateStructure, interfaces);
                    TypeBuilder builder = CreateTypeFrame(baseType, type, interfaces);
                    // Properties must be created before forwarders, because accessor creation
                    // removes the interface methods it implements from MandatoryMethods. Only the
                    // leftovers receive forwarders.
                    CreateProperties(replicateStructure, baseType, description, builder);
                    ImplementForwarderMethods(baseType, description, builder);
                    editModelType = builder.CreateType();
                    cache.Add(type, editModelType);
                }
            }

            // The generated parameterless constructor has public access, which
            // Activator.CreateInstance needs; this runs outside the lock because the type is
            // already complete.
            var editModel = (CachedModel<T>)Activator.CreateInstance(editModelType);
            // With no model passed, Model is left as the base constructor sets it.
            if (model != null)
            {
                editModel.Model = model;
            }

            return editModel;
        }

        private static void ImplementForwarderMethods(Type baseType, ClassDescription description, TypeBuilder builder)
        {
            // Each forwarder reads the wrapped instance through the base class's public Model
            // getter.
            MethodInfo modelGetter = baseType.GetProperty("Model").GetGetMethod();
            foreach (MethodInfo method in description.MandatoryMethods)
            {
                DefineForwarderMethod(builder, modelGetter, method);
            }
        }

        private static void CreateProperties(bool replicateStructure, Type baseType, ClassDescription description, TypeBuilder builder)
        {
            foreach (PropertyInfo propertyInfo in description.Properties)
            {
                var propertyName = propertyInfo.Name;
                // Class models keep the original property attributes; interface-derived properties
                // get none.
                PropertyAttributes propertyAttributes = replicateStructure ? propertyInfo.Attributes : PropertyAttributes.None;
                PropertyBuilder propBuilder = builder.DefineProperty(propertyName, propertyAttributes, propertyInfo.PropertyType, new Type[0]);

                if (propertyInfo.CanRead)
                {
                    CreateReadAccessor(baseType, builder, propBuilder, propertyInfo, description, replicateStructure);
                }

                if (propertyInfo.CanWrite)
                {
                    CreateWriteAccessor(baseType, builder, propBuilder, propertyInfo, description, replicateStructure);
                }
                // Inherited validation attributes are included, and each is rebuilt as attribute
                // data for the proxy property. One that cannot be rebuilt is skipped with a
                // warning, while the rest are still applied.
                IEnumerable<ValidationAttribute> validationAttributes = propertyInfo.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>();
                if (validationAttributes.Any())
                {
                    foreach (ValidationAttribute validationAttribute in validationAttributes)
                    {
                        CustomAttributeBuilder customAttrBuilder = CreateAttributeBuilder(validationAttribute);                        
                        if (customAttrBuilder != null)
                        {
                            propBuilder.SetCustomAttribute(customAttrBuilder);
                        }
                        else
                        {
                            tracer.Warning("Validation attribute {0} on {1}.{2} could not be replicated on the cached model proxy. A suitable set of writable properties or a matching constructor could not be found on the attribute.", validationAttribute.GetType().Name, baseType.ToString(), propertyName);
                        }
                    }                       
                }
            }
        }

        private static IEnumerable<Type> GetImplementingInterfaces(Type modelType, bool replicateStructure)
        {            
            IEnumerable<Type> interfaces = GetInterfacesRecursive(modelType).Distinct();
            if (!replicateStructure)
            {
                // For interface models the model type itself is added so the proxy implements it
                // directly; Union drops it if already present.
                interfaces = interfaces.Union(new[] { modelType });
            }
            
            return interfaces;
        }

        private static bool CanReplicateStructure(Type modelType)
        {
            // Classes take the structural-mirroring path; other types meeting the class
            // constraint, such as interfaces, take the interface path.
            return modelType.IsClass;
        }

        private static TypeBuilder CreateTypeFrame(Type baseType, Type modelType, IEnumerable<Type> interfaces)
        {
            string name;
            if (modelType.IsGenericType)
            {
                // Generic models get a readable name made from the namespace, the name without its
                // arity suffix and the arguments' full names. For example, IList`1 of string
                // becomes "CachedModelProxy_System.Collections.Generic.IList<System.String>".
                name = "CachedModelProxy_" + modelType.Namespace + "." + modelType.Name.Split('`').First() + "<" + string.Join(", ", modelType.GetGenericArguments().Select(c => c.Namespace + "." + c.Name)) + ">";
            }
            else
            {
                name = "CachedModelProxy_" + modelType.Namespace + "." + modelType.Name;
            }

            // The proxy derives from CachedModel<T> and declares all collected interfaces.
            TypeBuilder builder = moduleBuilder.DefineType(name, TypeAttributes.Public | TypeAttributes.BeforeFieldInit | TypeAttributes.AutoClass, baseType, interfaces.ToArray());

            /***********************    CREATE CONSTRUCTOR    ***********************/

            ConstructorInfo parentConstructor = baseType.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { }, null);
            // The constructor chains to the base class's non-public parameterless constructor. Its
            // FamANDAssem and Family bits combine to public access.
            ConstructorBuilder constrBuilder = builder.DefineConstructor(MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.RTSpecialName, CallingConventions.Standard, null);

            ILGenerator constructorIl = constrBuilder.GetILGenerator();
            // The IL loads this, calls the base constructor and returns.
            constructorIl.Emit(OpCodes.Ldarg_0);
            constructorIl.Emit(OpCodes.Call, parentConstructor);
            constructorIl.Emit(OpCodes.Ret);
            return builder;
        }

        /// <summary>
        /// Emits a setter that passes the model's own setter MethodInfo and the incoming value to
        /// the base class's SetValue&lt;P&gt;, then binds the setter to the interface methods it
        /// implements.
        /// </summary>
        private static void CreateWriteAccessor(
            Type baseType,
            TypeBuilder builder,
            PropertyBuilder propBuilder,
            PropertyInfo propertyInfo,
            ClassDescription description,
            bool replicateStructure)
        {
            // Passing true includes non-public setters, such as those of explicit interface
            // implementations.
            MethodInfo setMethod = propertyInfo.GetSetMethod(true);
            MethodAttributes methodAttributes = replicateStructure ? setMethod.Attributes : AccessorMethodAttributes; 
            
            MethodBuilder setAccessor = builder.DefineMethod(setMethod.Name, methodAttributes, null, new[] { propertyInfo.PropertyType });
            setAccessor.DefineParameter(1, ParameterAttributes.None, "value");

            ILGenerator il = setAccessor.GetILGenerator();
            // The stack is built as this, then the setter's MethodInfo recovered at run time from
            // its metadata token, then value.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldtoken, setMethod);
            // For members of generic types, the single-argument GetMethodFromHandle cannot resolve
            // the handle and throws, so the declaring type's handle is passed as well.
            if (setMethod.DeclaringType != null && setMethod.DeclaringType.IsGenericType)
            {
                il.Emit(OpCodes.Ldtoken, setMethod.DeclaringType);
                il.Emit(OpCodes.Call, typeof(MethodBase).GetMethod("GetMethodFromHandle", new[] { typeof(RuntimeMethodHandle), typeof(RuntimeTypeHandle) }));
            }
            else
            {
                il.Emit(OpCodes.Call, typeof(MethodBase).GetMethod("GetMethodFromHandle", new[] { typeof(RuntimeMethodHandle) }));
            }

            // GetMethodFromHandle returns MethodBase, so the cast matches SetValue's MethodInfo
            // parameter.
            il.Emit(OpCodes.Castclass, typeof(MethodInfo));
            il.Emit(OpCodes.Ldarg_1);
            // SetValue is found by shape: two parameters, with MethodInfo first and a generic
            // parameter second. First throws if the base class has no such method.
            MethodInfo setValueMethodInfo = baseType.GetMethods().Select(method => new { method, p = method.GetParameters() }).Where(a => 
                a.method.Name == "SetValue" &&
                a.p.Length == 2 &&
                a.p.First().ParameterType == typeof(MethodInfo) &&
                a.p.Last().ParameterType.IsGenericParameter).Select(a => a.method).First();

            // The method is closed over the property type, e.g. SetValue<int> for an int property,
            // so the value argument matches the setter's parameter type.
            il.Emit(OpCodes.Call, setValueMethodInfo.MakeGenericMethod(propertyInfo.PropertyType));
            il.Emit(OpCodes.Ret);
            
            propBuilder.SetSetMethod(setAccessor);

            // For class models, the setter takes over every interface method the class's setter
            // implemented, found via Mapping. For interface models, it implements the interface
            // setter itself. Either way those methods leave MandatoryMethods, so no forwarder is
            // emitted for them.
            if (replicateStructure)
            {
                List<MethodInfo> mandatoryMethods;
                if (description.Mapping.TryGetValue(setMethod, out mandatoryMethods))
                {
                    foreach (var interfaceMethod in mandatoryMethods)
                    {
                        builder.DefineMethodOverride(setAccessor, interfaceMethod);
                        description.MandatoryMethods.Remove(interfaceMethod);
                    }                    
                }
            }
            else
            {
                builder.DefineMethodOverride(setAccessor, setMethod);
                description.MandatoryMethods.Remove(setMethod);
            }
        }

        /// <summary>
        /// Mirrors CreateWriteAccessor: the getter returns GetValue&lt;P&gt; called with the
        /// model's own getter MethodInfo, followed by the same override and MandatoryMethods
        /// bookkeeping.
        /// </summary>
        private static void CreateReadAccessor(Type baseType, TypeBuilder builder, PropertyBuilder propBuilder, PropertyInfo propertyInfo, ClassDescription description, bool replicateStructure)
        {
            // Passing true includes non-public getters, as found on explicit interface
            // implementations.
            MethodInfo getMethod = propertyInfo.GetGetMethod(true);
            MethodAttributes methodAttributes = replicateStructure ? getMethod.Attributes : AccessorMethodAttributes;
            MethodBuilder getAccessor = builder.DefineMethod(getMethod.Name, methodAttributes, propertyInfo.PropertyType, new Type[0]);

            var il = getAccessor.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldtoken, getMethod);
            if (getMethod.DeclaringType != null && getMethod.DeclaringType.IsGenericType)
            {
                il.Emit(OpCodes.Ldtoken, getMethod.DeclaringType);
                il.Emit(OpCodes.Call, typeof(MethodBase).GetMethod("GetMethodFromHandle", new[] { typeof(RuntimeMethodHandle), typeof(RuntimeTypeHandle) }));
            }
            else
            {
                il.Emit(OpCodes.Call, typeof(MethodBase).GetMethod("GetMethodFromHandle", new[] { typeof(RuntimeMethodHandle) }));
            }

            il.Emit(OpCodes.Castclass, typeof(MethodInfo));

            // GetValue is looked up by its single MethodInfo parameter and closed over the
            // property type, so its result matches the getter's return type.
            il.Emit(OpCodes.Call, baseType.GetMethod("GetValue", new[] { typeof(MethodInfo) }).MakeGenericMethod(propertyInfo.PropertyType));
            il.Emit(OpCodes.Ret);

            propBuilder.SetGetMethod(getAccessor);

            if (replicateStructure)
            {
                List<MethodInfo> mandatoryMethods;
                if (description.Mapping.TryGetValue(getMethod, out mandatoryMethods))
                {
                    foreach (var interfaceMethod in mandatoryMethods)
                    {
                        builder.DefineMethodOverride(getAccessor, interfaceMethod);
                        description.MandatoryMethods.Remove(interfaceMethod);
                    }                    
                }
            }
            else
            {
                builder.DefineMethodOverride(getAccessor, getMethod);
                description.MandatoryMethods.Remove(getMethod);
            }
        }

        /// <summary>
        /// Generates the class description.
        /// </summary>
        private static ClassDescription GenerateClassDescription(
            Type modelType,
            bool replicateStructure,
            IEnumerable<Type> interfaces)
        {
            var mapping = new Dictionary<MethodInfo, List<MethodInfo>>();
            var mandatoryMethods = new List<MethodInfo>();
            foreach (Type type in interfaces)
            {
                // Every method of every interface, property accessors included, starts out as
                // mandatory.
                mandatoryMethods.AddRange(type.GetMethods());
            }

            if (replicateStructure)
            {
                foreach (Type type in interfaces)
                {
                    // GetInterfaceMap pairs each interface method with the class method that
                    // implements it. One class method can implement several interface methods,
                    // e.g. two interfaces declaring the same Name property, hence a list per
                    // target.
                    InterfaceMapping interfaceMap = modelType.GetInterfaceMap(type);
                    for (int i = 0; i < interfaceMap.TargetMethods.Length; i++)
                    {
                        MethodInfo targetMethod = interfaceMap.TargetMethods[i];
                        MethodInfo interfaceMethod = interfaceMap.InterfaceMethods[i];
                        if (!mapping.ContainsKey(targetMethod))
                        {
                            mapping.Add(targetMethod, new List<MethodInfo>());
                        }

                        mapping[targetMethod].Add(interfaceMethod);
                    }
                }

                // Collects public instance properties, non-public instance properties whose names
                // contain a dot (explicit implementations such as IFoo.Bar), and public static
                // properties; Union removes duplicates.
                List<PropertyInfo> validationProperties = modelType
                    .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Union(modelType.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance).Where(x => x.Name.Contains(".")))
                    .Union(modelType.GetProperties(BindingFlags.Public | BindingFlags.Static))
                    .ToList();

                return new ClassDescription() { MandatoryMethods = mandatoryMethods, Mapping = mapping, Properties = validationProperties };
            }
            else
            {
                var properties = new List<PropertyInfo>();
                foreach (var type in interfaces)
                {
                    var validationProperties = type.GetProperties();
                    // A property name already taken by an earlier interface throws. For example,
                    // IB declaring Name while its base IA also declares Name fails once both are
                    // visited.
                    var specificProperty = validationProperties.FirstOrDefault(prop => properties.Where(p => p.Name == prop.Name).Any());
                    if (specificProperty != null)
                    {
                        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, CannotConstructAnObjectWithTwoPropertiesOfTheSameName, specificProperty.Name));
                    }

                    properties.AddRange(validationProperties);
                }

                return new ClassDescription() { MandatoryMethods = mandatoryMethods, Mapping = mapping, Properties = properties };
            }
        }

        /// <summary>
        /// Transfers the argument names.
        /// </summary>
        /// <param name="syncMethod">The source.</param>
        /// <param name="asyncMethodBuilder">The destination.</param>
        private static void TransferArgumentNames(MethodInfo syncMethod, MethodBuilder asyncMethodBuilder)
        {
            // Positions start at 1 because position 0 of DefineParameter denotes the return value.
            int ctr = 1;
            foreach (ParameterInfo parameter in syncMethod.GetParameters())
            {
                asyncMethodBuilder.DefineParameter(ctr++, ParameterAttributes.None, parameter.Name);
            }
        }

        /// <summary>
        /// Gets the parameter types.
        /// </summary>
        /// <param name="method">The method.</param>
        private static List<Type> GetParameterTypes(MethodInfo method)
        {
            return new List<Type>(method.GetParameters().Select(parameter => parameter.ParameterType));
        }

        /// <summary>
        /// Defines the forwarder method. Just do nothing but calling the Model's method.
        /// </summary>
        /// <param name="typeBuilder">The type builder.</param>
        /// <param name="method">The method.</param>
        private static void DefineForwarderMethod(TypeBuilder typeBuilder, MethodInfo modelGetter, MethodInfo method)
        {
            // Emits a private, sealed, new-slot virtual method that loads this.Model, pushes each
            // argument in order, calls the original method with callvirt and returns its result.
            List<Type> parameterTypes = GetParameterTypes(method);

            MethodBuilder methodBuilder = typeBuilder.DefineMethod(
                method.Name,
                MethodAttributes.Private | MethodAttributes.HideBySig | MethodAttributes.Virtual | MethodAttributes.VtableLayoutMask | MethodAttributes.Final,
                method.ReturnType,
                parameterTypes.ToArray());

            TransferArgumentNames(method, methodBuilder);

            int numParameters = method.GetParameters().Count();
            ILGenerator il = methodBuilder.GetILGenerator();            
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, modelGetter);            
            // Argument 0 is this, so arguments start at 1; for example, a two-parameter method
            // emits ldarg 1 and ldarg 2.
            for (int i = 1; i <= numParameters; i++)
            {
                il.Emit(OpCodes.Ldarg, (short)i);
            }

            il.Emit(OpCodes.Callvirt, method);
            il.Emit(OpCodes.Ret);
            
            // Because the method is private, it is reachable only through the interface slot bound
            // here.
            if (method.DeclaringType.IsInterface)
            {
                typeBuilder.DefineMethodOverride(methodBuilder, method);
            }
        }
        
        /// <summary>
        /// Recursively get all interfaces in a type and itself, no duplication.
        /// </summary>
        private static IEnumerable<Type> GetInterfacesRecursive(Type type)
        {
            // Type.GetInterfaces already lists inherited interfaces and the recursion lists them
            // again, so an interface can be yielded several times; GetImplementingInterfaces
            // applies Distinct. The starting type itself is not yielded.
            foreach (var item in type.GetInterfaces())
            {
                yield return item;
                foreach (var x in GetInterfacesRecursive(item))
                {
                    yield return x;
                }
            }
        }

        private static CustomAttributeBuilder CreateAttributeBuilder(Attribute attribute)
        {
            // Only properties whose value differs from DefaultValueHelper.GetDefault for their
            // type are kept. These supply both the constructor arguments and the named property
            // values.
            List<PropertyInfo> properties = attribute.GetType().GetProperties().ToList();
            List<PropertyValue> propertiesWithValues = properties
                .Select(property => new { property, value = property.GetValue(attribute, null) })
                .Where(a => !Equals(DefaultValueHelper.GetDefault(a.property.PropertyType), a.value))
                .Select(a => new PropertyValue { Property = a.property, Value = a.value })
                .ToList();

            IEnumerable<object> constructorArgs;
            ConstructorInfo ctorToUse;
            if (TryGetBestConstructorWithArgs(attribute, propertiesWithValues, out constructorArgs, out ctorToUse))
            {
                // Non-default properties that are both readable and writable are also set as named
                // properties, including ones already passed as constructor arguments.
                List<PropertyInfo> writableProperties = properties.Where(property => property.CanRead && property.CanWrite).ToList();
                var propertiesToSet = new List<PropertyInfo>();
                var propertyValuesToSet = new List<object>();

                foreach (PropertyValue propertyWithValue in propertiesWithValues)
                {
                    PropertyInfo propertyInfo = propertyWithValue.Property;
                    if (writableProperties.Contains(propertyInfo))
                    {
                        propertiesToSet.Add(propertyWithValue.Property);
                        propertyValuesToSet.Add(propertyWithValue.Value);
                    }
                }

                return new CustomAttributeBuilder(ctorToUse, constructorArgs.ToArray(), propertiesToSet.ToArray(), propertyValuesToSet.ToArray());
            }

            // Returns null when no constructor can be satisfied, which CreateProperties reports as
            // a warning.
            return null;
        }

        /// <summary>
        /// Among public constructors whose every parameter can be supplied, keeps the one taking
        /// the most arguments. On a tie the earlier one in GetConstructors order wins, since the
        /// comparison is strict. A parameterless constructor always qualifies with zero arguments.
        /// </summary>
        private static bool TryGetBestConstructorWithArgs(Attribute attribute, IEnumerable<PropertyValue> propertiesWithValues, out IEnumerable<object> constructorArgs, out ConstructorInfo con)
        {
            con = null;
            List<object> ctorArgs = null;
            foreach (ConstructorInfo item in attribute.GetType().GetConstructors())
            {
                List<object> itemConstructorArgs;
                if (ArePropertiesValidParametersForConstructor(item, propertiesWithValues, out itemConstructorArgs))
                {
                    if (ctorArgs == null || itemConstructorArgs.Count > ctorArgs.Count)
                    {
                        ctorArgs = itemConstructorArgs;
                        con = item;
                    }
                }
            }
            
            constructorArgs = ctorArgs;
            return ctorArgs != null;
        }

        private static bool ArePropertiesValidParametersForConstructor(ConstructorInfo constructor, IEnumerable<PropertyValue> validationPropertiesWithValues, out List<object> constructorArgs)
        {
            constructorArgs = null;

            ParameterInfo[] ctorParameters = constructor.GetParameters();
            PropertyValue[] pv = validationPropertiesWithValues.ToArray();
            var ctorArgs = new List<object>();
            foreach (ParameterInfo ctorParameter in ctorParameters)
            {
                // Parameters are matched to properties by name, ignoring case; for example,
                // parameter length matches property Length. SingleOrDefault throws if two
                // properties match the same parameter.
                PropertyValue propertyValue = pv.SingleOrDefault(s => string.Equals(s.Property.Name, ctorParameter.Name, StringComparison.OrdinalIgnoreCase));

                if (propertyValue != null)
                {
                    ctorArgs.Add(propertyValue.Value);
                }
            }

            // A parameter whose property held its default value found no entry, so the counts
            // differ and the constructor is rejected.
            if (ctorParameters.Length == ctorArgs.Count)
            {
                constructorArgs = ctorArgs;
                return true;
            }

            return false;
        }
    }
}
