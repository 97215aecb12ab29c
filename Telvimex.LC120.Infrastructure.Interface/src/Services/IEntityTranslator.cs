using System.CodeDom.Compiler;
using System;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	[GeneratedCode("SCSF", "")]
	public interface IEntityTranslator
	{
		bool CanTranslate(Type targetType, Type sourceType);
      
		bool CanTranslate<TTarget, TSource>();
      
		object Translate(IEntityTranslatorService service, Type targetType,object source);
      
		TTarget Translate<TTarget>(IEntityTranslatorService service, object source);
	}
}
