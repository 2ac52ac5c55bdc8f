/*
 * Wraps one field or property from the code model, holding its kind, visibility and a selection
 * flag, and copies its name, type text, kind and visibility into an optional view. Selection
 * changes arrive only as SelectionGained and Deselected events from that view. Constructors taking
 * a view chain to the view-only constructor, which attaches the view before the member is known,
 * and then call UpdateView once the member fields are set.
 */
using Comet.Infrastructure;
using Comet.View;
using EnvDTE;

namespace Comet.Presentation
{
	public class DataMemberPresenter
	{
		/// <summary>
		/// Holds a CodeVariable when dataMemberType is Field and a CodeProperty when it is
		/// Property; UpdateView casts by that pairing.
		/// </summary>
		private CodeElement dataMember;

		private DataMemberType dataMemberType;

		/// <summary>
		/// Starts false and changes only through the view's selection events.
		/// </summary>
		private bool isSelected;

		private IDataMemberView view;

		private DataMemberVisibility dataMemberVisibility;

		public DataMemberPresenter(IDataMemberView view, CodeVariable variable) : this(view)
		{
			this.dataMember = variable as CodeElement;
			this.dataMemberType = DataMemberType.Field;
			this.dataMemberVisibility = ToDataMemberVisibility(variable.Access);
			// Needed because the chained constructor set View while dataMember was still null, so
			// its UpdateView wrote nothing.
			UpdateView();
		}


		public DataMemberPresenter(IDataMemberView view, CodeProperty property)
			: this(view)
		{
			this.dataMember = property as CodeElement;
			this.dataMemberType = DataMemberType.Property;
			this.dataMemberVisibility = ToDataMemberVisibility(property.Access);
			UpdateView();
		}

		public DataMemberPresenter(IDataMemberView view)
		{
			if (view == null)
			{
				throw new System.ArgumentNullException("view");
			}

			
			this.View = view;
			RegisterEvents();
		}

		private void RegisterEvents()
		{
			this.View.SelectionGained += View_Selected;
			this.View.Deselected += View_Deselected;
		}

		public DataMemberPresenter(CodeProperty property)
		{
			this.dataMember = property as CodeElement;
			this.dataMemberType = DataMemberType.Property;
			this.dataMemberVisibility = ToDataMemberVisibility(property.Access);
		}

		public DataMemberPresenter(CodeVariable field)
		{
			this.dataMember = field as CodeElement;
			this.dataMemberType = DataMemberType.Field;
			this.dataMemberVisibility = ToDataMemberVisibility(field.Access);
		}

		/// <summary>
		/// Chooses the kind from the runtime interface: a CodeVariable becomes Field, a
		/// CodeProperty becomes Property, and anything else throws ArgumentException.
		/// </summary>
		public DataMemberPresenter(CodeElement dataMember)
		{
			if (dataMember is CodeVariable)
			{
				dataMemberType = DataMemberType.Field;
				dataMemberVisibility = ToDataMemberVisibility(((CodeVariable)dataMember).Access);
			} else if (dataMember is CodeProperty)
			{
				dataMemberType = DataMemberType.Property;
				dataMemberVisibility = ToDataMemberVisibility(((CodeProperty)dataMember).Access);
			} else
			{
				throw new System.ArgumentException("dataMember must be a CodeVariable or a CodeProperty");
			}

			this.dataMember = dataMember;
		}


		public CodeElement DataMember
		{
			get { return dataMember; }
		}

		public DataMemberType DataMemberType
		{
			get { return dataMemberType; }
		}

		public bool IsSelected
		{
			get { return isSelected; }
		}

		public IDataMemberView View
		{
			get
			{
				return view;
			}
			set
			{
				if (view == value)
				{
					return;
				}

				view = value;
				UpdateView();
				if (view != null)
				{
					RegisterEvents();
				}

			}

		}

		public DataMemberVisibility DataMemberVisibility
		{
			get { return dataMemberVisibility; }
			set { dataMemberVisibility = value; }
		}

		private void UpdateView()
		{
			// Does nothing until both a view and a member exist, which is why the constructors
			// call it again after setting the member.
			if (View != null && dataMember != null)
			{
				View.DataMemberName = dataMember.Name;

				if (dataMemberType == DataMemberType.Field)
				{
					View.TypeName = ((CodeVariable)dataMember).Type.AsString;
				} else if (dataMemberType == DataMemberType.Property)
				{
					View.TypeName = ((CodeProperty)dataMember).Type.AsString;
				}

				View.DataMemberType = DataMemberType;
				View.DataMemberVisibility = DataMemberVisibility;
			}

		}



		private DataMemberVisibility ToDataMemberVisibility(EnvDTE.vsCMAccess vsCMAccess)
		{
			// Delegates the access-to-visibility mapping to CometUtils.
			return Comet.Infrastructure.CometUtils.ToDataMemberVisibility(vsCMAccess);
		}

		private void View_Deselected(object sender, System.EventArgs e)
		{
			isSelected = false;
		}

		private void View_Selected(object sender, System.EventArgs e)
		{
			isSelected = true;
		}
	}
}
