using System;
using System.CodeDom.Compiler;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	[GeneratedCode("SCSF", "")]
	public interface IEntityTranslatorService
	{
		bool CanTranslate(Type targetType, Type sourceType);
		bool CanTranslate<TTarget, TSource>();
		void RegisterEntityTranslator(IEntityTranslator translator);
		void RemoveEntityTranslator(IEntityTranslator translator);
		object Translate(Type targetType, object source);
		TTarget Translate<TTarget>(object source);
	}
}
