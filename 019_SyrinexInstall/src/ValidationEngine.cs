/*
 * Runs configured validations for install components and writes a log banner around each run. The
 * constructor stores impersonation credentials and rewrites the configuration in place. Each
 * FileSystemTask validation on a component becomes one Disk validation per file system task marked
 * Validate, so construction must come before those validations run. Run hands one validation to
 * ValidateComponent. That method applies the credentials when a user name is set, attaches the
 * install component and maps the boolean result to Success or Failed.
 */
using Syrinex.Install.Msi;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace Syrinex.Install
{
    public class ValidationEngine
    {
        #region Class Constructor

        private ValidationEngine()
        {
        }

        public ValidationEngine(string impersonateDomain, string impersonateUser, string impersonatePassword, Configuration config)
        {
            _impersonateDomain = impersonateDomain;
            _impersonatePassword = impersonatePassword;
            _impersonateUser = impersonateUser;

            // Mutates config: afterwards its components hold Disk validations in place of
            // FileSystemTask ones, so a second engine built on the same config finds nothing left
            // to expand.
            ExpandFileSystemTaskValidations(config);
        }

        #endregion

        #region Public Methods

        public InstallResults Run(ValidationComponent validation, InstallComponent installComponent)
        {
            InstallLogger.Log(string.Format("================================="), TraceEventType.Information);
            InstallLogger.Log(string.Format("Validation started for '{0}'", validation.Name), TraceEventType.Information);
            InstallLogger.Log(string.Format("================================="), TraceEventType.Information);

            InstallResults results = InstallResults.Failed;
            results = ValidateComponent(validation, installComponent);
            
            InstallLogger.Log(string.Format("Validation finished for '{0}'", installComponent.Name), TraceEventType.Information);
            InstallLogger.Log(string.Format("Validation Result: {0}", results.ToString()), TraceEventType.Information);
            InstallLogger.Log(string.Format("================================="), TraceEventType.Information);

            return results;
        }

        #endregion

        #region Private Methods

        private void ExpandFileSystemTaskValidations(Configuration config)
        {
            foreach (Component component in config.ReleaseDefinition.Components)
            {
                // FindAll builds a separate list, so removing and adding entries on
                // component.Validations inside the loop does not disturb this iteration.
                List<ValidationComponent> fileSystemValidationComponents = component.Validations.FindAll(v => v.Type == ValidationComponent.ValidationType.FileSystemTask);
                foreach (ValidationComponent fsValidator in fileSystemValidationComponents)
                {
                    //Determine if tier's file system tasks should be added to validation.
                    //  (some file system tasks, like transformations to column datatypes, create problems in testing, so we need to be able
                    //  to craft validations that don't include tier's file system tasks - we'll default to test tier file system tasks).
                    bool validateTier;
                    // A missing or non-boolean ValidateTier value fails TryParse and leaves
                    // validateTier true, so tier tasks are included by default. "false", in any
                    // letter case, turns them off.
                    if (!bool.TryParse(fsValidator.GetValidationParameterValue(ValidationComponent.ValidationParameterNames.ValidateTier), out validateTier))
                    {
                        validateTier = true;
                    }

                    //Define a new list of disk validators
                    List<ValidationComponent> diskValidationComponents = new List<ValidationComponent>();

                    //Init disk validators for each file system task that is configured to be validated.
                    List<FileSystemTask> fsTasks = new List<FileSystemTask>(component.FileSystemTasks);

                    //If component is added to tiers, and tier is to be vaidated, add corresponding tier file system tasks to list
                    if (validateTier)
                    {
                        //Add tier file system tasks to validation            
                        foreach (InstallTier tier in config.InstallConfig.Tiers)
                        {
                            // A component can belong to several tiers; each tier that contains it
                            // adds all of that tier's file system tasks.
                            if (tier.FindComponent(component.Name) != null)
                            {
                                fsTasks.AddRange(tier.FileSystemTasks);
                            }
                        }
                    }

                    foreach (FileSystemTask fsTask in fsTasks)
                    {
                        // Tasks not marked Validate produce nothing. If none are marked, the
                        // FileSystemTask validation is still removed and nothing replaces it.
                        if (fsTask.Validate)
                        {
                            ValidationComponent diskValidationComponent = new ValidationComponent();
                            diskValidationComponent.Name = fsTask.Name;
                            diskValidationComponent.Type = ValidationComponent.ValidationType.Disk;

                            // Every parameter of the FileSystemTask validation is carried over via
                            // Copy(), followed by Path and AccessPermission taken from the task.
                            foreach (ValidationParameter validationParam in fsValidator.ValidationParameters)
                            {
                                diskValidationComponent.ValidationParameters.Add(validationParam.Copy());
                            }

                            diskValidationComponent.ValidationParameters.Add(new ValidationParameter(){Name = "Path", Value = fsTask.Target});
                            diskValidationComponent.ValidationParameters.Add(new ValidationParameter(){Name = "AccessPermission", Value = fsTask.Permissions.ToString()});

                            diskValidationComponents.Add(diskValidationComponent);
                        }
                    }

                    //Remove FileSystem validation component and add disk validation components
                    component.Validations.Remove(fsValidator);
                    component.Validations.AddRange(diskValidationComponents);
                }
            }
        }

        private InstallResults ValidateComponent(ValidationComponent validation, InstallComponent installComponent)
        {
            // SetCredentials is skipped when no user name is stored; its arguments go in domain,
            // user, password order.
            if (!string.IsNullOrEmpty(_impersonateUser))
            {
                validation.SetCredentials(_impersonateDomain, _impersonateUser, _impersonatePassword);
            }
            // Set on every call, replacing any component attached by an earlier Run with the same
            // validation.
            validation.InstallComponent = installComponent;

            // An exception from Validate is not caught here; it propagates out of Run and skips
            // Run's closing log lines.
            if (!validation.Validate())
                return InstallResults.Failed;
            else
                return InstallResults.Success;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Set only by the public constructor; a null or empty user skips impersonation in
        /// ValidateComponent.
        /// </summary>
        private string _impersonateDomain;
        private string _impersonateUser;
        private string _impersonatePassword;

        #endregion
    }
}
