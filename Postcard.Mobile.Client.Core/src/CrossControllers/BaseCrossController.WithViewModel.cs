/*
 * Generic bases for cross-platform controllers that add a typed view model; the two-argument form
 * also holds a parameter model and calls the subclass's Initialize whenever a different parameter
 * model is assigned.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Postcard.Mobile.Client.Core.CrossControllers
{
    public class BaseCrossController<TViewModel> : BaseCrossController
    {
        public virtual TViewModel ViewModel { get; set; }
    }

    public abstract class BaseCrossController<TViewModel, TParameterModel> : BaseCrossController where TParameterModel : class
    {
        private TParameterModel _parameterModel;

        public abstract void Initialize(TParameterModel parameterModel);

        public virtual TViewModel ViewModel { get; set; }

        public virtual TParameterModel ParameterModel
        {
            get => _parameterModel;
            set
            {
                // TParameterModel is constrained to class, so this compares references: assigning
                // the same instance again skips Initialize.
                if (value == _parameterModel)
                {
                    return;
                }

                _parameterModel = value;
                Initialize(_parameterModel);
            }
        }
    }
}
