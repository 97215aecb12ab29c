/*
 * Collects exception message texts as string constants, with names prefixed by area such as
 * Bootstrapper, Collection, Guard or ModuleManager. Entries with numbered placeholders are
 * composite format strings for string.Format. The caller must pass at least as many arguments as
 * the highest index plus one, or formatting throws a FormatException. Entries without placeholders
 * can go straight to an exception constructor.
 */
namespace Telvimex.LabCore
{
    /// <summary>
    /// Because these are const fields, each string is inlined at every use site when compiled, so
    /// changing a text only takes effect in code that is rebuilt.
    /// </summary>
    internal static class ExceptionMessages
    {
        /// <summary>
        /// Takes one argument, shown in quotes as {0}.
        /// </summary>
        internal const string AssemblyConfigurationSourceCouldNotFindSection = @"Could not find configuration section '{0}'.";
        /// <summary>
        /// Takes two arguments in reading order: {0} is the type and {1} the section.
        /// </summary>
        internal const string AssemblyConfigurationSourceCouldNotLoadType = @"Could not load the type '{0}' of the configuration section '{1}'.";
        /// <summary>
        /// Needs three arguments, and {1} appears twice. For example, the arguments ("s", "Base",
        /// "Src") put 'Base' in both places: "does not inherit from 'Base'… can only contain
        /// configuration sections inherited from 'Base'".
        /// </summary>
        internal const string AssemblyConfigurationSourceTypeNotAssignable = @"The type of the configuration section '{0}' does not inherit from '{1}'. The '{2}' can only contain configuration sections inherited from '{1}'.";
        internal const string BootstrapperContainerNull = @"The Container can not be null.";
        internal const string BootstrapperModuleLoading = @"Any of the modules could not be loaded, configured or validated.";
        internal const string BootstrapperActiveModuleStartup = @"Any of the active modules could not be started.";
        internal const string BootstrapperActiveModuleShutdown = @"Any of the active modules could not be shut down.";
        internal const string BootstrapperModuleManager = @"The Module Manager could not be created.";
        internal const string BootstrapperCannotResolveModuleManager = @"The Module Manager could not be resolved.";
        internal const string BootstrapperServiceLocatorNull = @"The Service Locator can not be null.";
        internal const string BootstrapperUnhandledExceptionStartup = @"An unhandled exception occurred while starting the application.";
        internal const string BootstrapperUnhandledExceptionShutdown = @"An unhandled exception occurred while shutting down the application.";
        internal const string CollectionBiggerThanCollection = @"Larger than collection size.";
        internal const string CollectionCountOutOfRange = @"Count must be positive and count must refer to a location within the collection.";
        internal const string CollectionIndexOutOfRange = @"Index was out of range. Must be non-negative and less than the size of the collection.";
        internal const string CollectionInvalidOffsetLength = @"Offset and length were out of bounds for the array or count is greater than the number of elements from index to the end of the source collection.";
        /// <summary>
        /// Takes one argument, the section, in quotes.
        /// </summary>
        internal const string ConfigurableModuleBaseRequiredConfigurationMissing = @"The required configuration for the section '{0}' is missing.";
        /// <summary>
        /// Takes one argument, the extension, in quotes.
        /// </summary>
        internal const string ConfigurableModuleBaseRequiredExtensionNotConfigured = @"The required Unity Container Extension '{0}' is not configured.";
        internal const string ConfigurationElementConfiguredTypeNotAssignable = @"The configured type '{0}' is not assignable to the type '{1}'.";
        internal const string ConfigurationResolutionExceptionOnReadingSection = @"Exception on reading configuration for section '{0}'.";
        internal const string ConfigurationSourceBaseNameAttributeNotDefined = @"Provided type '{0}' does not define a Configuration Section Attribute.";
        internal const string CurrentDirectoryManagerDirectoryNotExist = @"Specified directory '{0}' does not exist.";
        /// <summary>
        /// The placeholders are out of reading order: {1} is the resource and {0} the assembly, so
        /// the arguments go as (assembly, resource).
        /// </summary>
        internal const string EmbeddedResourceOpenFailed = @"Embedded Resource '{1}' in assembly '{0}' could not be opened.";
        internal const string EventSubscriberThrownException = @"At least any of the subscriber has thrown an exception. See the inner exception(s) for more details.";
        internal const string FileResourceOpenFailed = @"File Resource '{0}' could not be opened.";
        internal const string GuardOperationNotSupported = @"The current operation is not supported.";
        /// <summary>
        /// Unlike most entries, {0} is not quoted, so the type appears bare in the text.
        /// </summary>
        internal const string GuardProvidedArgumentMustBeAssignable = @"The provided argument must be assignable to the type {0}.";
        /// <summary>
        /// {0} is the rejected number. For example, -3 gives "must not be negative, but was '-3'".
        /// </summary>
        internal const string GuardProvidedNumberMustNotBeNegative = @"The number argument must not be negative, but was '{0}'.";
        /// <summary>
        /// {0} is the rejected number. For example, 0 gives "must be positive, but was '0'", since
        /// zero counts as not positive in this text.
        /// </summary>
        internal const string GuardProvidedNumberMustBePositive = @"The number argument must be positive, but was '{0}'.";
        internal const string GuardProvidedStringMustNotBeEmpty = @"The provided string argument must not be empty.";
        /// <summary>
        /// The indices are swapped against reading order: {1} is the target type and {0} the
        /// provided one. For example, (typeof(string), typeof(int)) yields "must be assignable to
        /// the type System.Int32, but System.String is not".
        /// </summary>
        internal const string GuardProvidedTypeMustBeAssignable = @"The provided type must be assignable to the type {1}, but {0} is not.";
        /// <summary>
        /// {0} takes the whole chain as a single argument, so it must be rendered into one value
        /// before formatting.
        /// </summary>
        internal const string ModuleDependencySolverCyclicDependencyFound = @"A cyclic dependency between modules was found. The invalid dependency chain is: {0}.";
        internal const string ModuleDependencySolverForbiddenModuleFound = @"The forbidden module '{0}' was found.";
        /// <summary>
        /// {0} takes the module list as one argument. The text points to inner exceptions, so it
        /// reads fully only alongside an exception that carries them.
        /// </summary>
        internal const string ModuleManagerCouldNotConfigureModule = @"Could not configure module(s): '{0}'. See inner exception(s) for details.";
        internal const string ModuleManagerCouldNotPostConfigureModule = @"Could not post configure module(s): '{0}'. See inner exception(s) for details.";
        internal const string ModuleManagerCouldNotLoadModule = @"Could not load module '{0}'.";
        internal const string ModuleManagerAlreadyClosed = @"The module has already been closed and cannot be closed again.";
        /// <summary>
        /// Takes one argument, the element type, in quotes.
        /// </summary>
        internal const string NamedUnityElementCollectionCouldNotLoadElementType = @"Could not load element type '{0}'.";
        internal const string NamedUnityElementCollectionDefaultNotFound = @"Configured default element '{0}' not found.";
        /// <summary>
        /// Takes one argument, the element type, in quotes.
        /// </summary>
        internal const string PolymorphicElementCollectionCouldNotCreateElementType = @"Could not create element type '{0}'.";
        /// <summary>
        /// {0} is the required base type.
        /// </summary>
        internal const string PolymorphicElementCollectionElementTypeIsNotAssignable = @"Element type must be assignable to '{0}'.";
        internal const string PropertyChangeManagerSubscriberThrownException = @"At least any of the subscriber has thrown an exception. See the inner exception(s) property for more details.";
        internal const string ReflectionExtensionsResourceNotFound = @"Resource '{0}' does not exist in current assembly.";
        internal const string ReflectorEnumValueNotConstant = @"Specified enum value is not a constant expression.";
        internal const string ReflectorMemberIsNotAccess = @"Specified member is not a member access expression.";
        internal const string ReflectorMemberIsNotField = @"Specified member is not a field.";
        internal const string ReflectorMemberIsNotProperty = @"Specified member is not a property.";
        internal const string ReflectorMethodIsNotCall = @"Specified method is not a method call expression.";
        /// <summary>
        /// This entry and the next describe complementary cases: either fileName alone is set, or
        /// assembly and resourceName are both set.
        /// </summary>
        internal const string ResourceElementFileNameIsSet = @"If configuration property 'fileName' is set, configuration properties 'assembly' and 'resourceName' must not be set.";
        internal const string ResourceElementFileNameNotSet = @"If configuration property 'fileName' is not set, configuration properties 'assembly' and 'resourceName' must be set.";
        internal const string RestrictedVisitorNotAllowed = @"Expressions of type '{0}' are not allowed.";
        /// <summary>
        /// Takes two arguments: {0}, the type, unquoted, and {1}, the key, quoted. A null key
        /// formats as nothing, giving "key ''".
        /// </summary>
        internal const string ServiceLocatorResolutionException = @"Resolving error occurred while trying to get instance of type {0}, key '{1}'";
        internal const string ServiceLocatorResolvingAllException = @"Resolving error occurred while trying to get all instances of type {0}";
        /// <summary>
        /// Takes one argument, the section, in quotes.
        /// </summary>
        internal const string StaticConfigurationSourceSectionAlreadyContained = @"The section '{0}' is already contained.";
        internal const string TracingExceptionHandlerUnhandledException = @"An unhandled exception occurred.";
        /// <summary>
        /// Takes one argument, the module, in quotes, and like its neighbour it refers to inner
        /// exceptions.
        /// </summary>
        internal const string ModuleManagerCouldNotStartupModule = @"Could not start up module: '{0}'. See inner exception(s) for details.";
        internal const string ModuleManagerCouldNotShutdownModule = @"Could not shut down module: '{0}'. See inner exception(s) for details.";
    }
}
