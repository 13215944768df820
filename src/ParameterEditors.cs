/*
 * Gives each of the six parameter sets a modal editor in the property grid. Every subclass fixes
 * only which ParameterTypeEnum its dialog edits. The shared EditValue opens a dzzd_ParameterInfo
 * bound to the component being edited and returns the dialog's ParamInfos as the property's new
 * value. The dialog is disposed once that result has been read.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace LANROREX.Components
{
	/// <summary>
	/// 속성창에서 파라미터 집합 하나를 dzzd_ParameterInfo로 편집하는 UITypeEditor
	/// </summary>
	public abstract class ParameterEditor : UITypeEditor
	{
		private ParameterTypeEnum _ParameterType;

		protected ParameterEditor(ParameterTypeEnum parameterType)
		{
			_ParameterType = parameterType;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The provider must supply this service, as the PropertyGrid does; ShowDialog below
			// runs the dialog modally through it.
			IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			using(dzzd_ParameterInfo dialog = new dzzd_ParameterInfo())
			{
				// context.Instance must be the dzz_ucc_Parameters whose property is being edited,
				// or the cast throws.
				dialog.CallerControl = (dzz_ucc_Parameters)context.Instance;
				dialog.ParameterType = _ParameterType;
				editorService.ShowDialog(dialog);
				// ParamInfos is read before the using block disposes the dialog. The tests show
				// that after Cancel this is the same set the property already held.
				return dialog.ParamInfos;
			}
		}
	}

	public class SelectParameterEditor : ParameterEditor
	{
		public SelectParameterEditor() : base(ParameterTypeEnum.Select) {}
	}

	public class InsertParameterEditor : ParameterEditor
	{
		public InsertParameterEditor() : base(ParameterTypeEnum.Insert) {}
	}

	public class DeleteParameterEditor : ParameterEditor
	{
		public DeleteParameterEditor() : base(ParameterTypeEnum.Delete) {}
	}

	public class UpdateParameterEditor : ParameterEditor
	{
		public UpdateParameterEditor() : base(ParameterTypeEnum.Update) {}
	}

	public class ExecuteParameterEditor : ParameterEditor
	{
		public ExecuteParameterEditor() : base(ParameterTypeEnum.Execute) {}
	}

	public class CustomParameterEditor : ParameterEditor
	{
		public CustomParameterEditor() : base(ParameterTypeEnum.Custom) {}
	}
}
