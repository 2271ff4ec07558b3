/* Stands in for the functions of ArtiCAD's native app.dll that the Catalogue Editor
   (WelsaRixArticadInterop) calls. ArtiCAD's dialogs and drawing are not here: the
   dialogs report that nothing was chosen, the plan drawing gives no bitmap, an
   appliance manufacturer file is taken when it can be read, and the unit to preview
   is kept. Built as libapp.so, which Mono loads for DllImport("app.dll"). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char *custom_object_code = NULL;
static char *custom_object_overrides = NULL;
static int custom_object_id = -1;
static int custom_object_layer = -1;

static char *copy_text(const char *text)
{
    char *copy;
    if (text == NULL) return NULL;
    copy = malloc(strlen(text) + 1);
    if (copy != NULL) strcpy(copy, text);
    return copy;
}

void *DrawCustomObjectPlanAsBitmap(int width, int height)
{
    return NULL;
}

int SelectDoorManufacturerAndRange(void)
{
    return 0;
}

int ShowUnitPropertiesDialog(void)
{
    return 0;
}

void UnloadTemporaryCustomDoorArrangements(const char *filePath)
{
}

int SelectOrCreateDoorArrangement(int unitTtype, int roomLayer, const char *propertyOverrides, int doorArrangmentInstance,
                                  char *arrangementDefinition, int maxDefLength, const char *projectDoorArrangementsFilePath)
{
    if (arrangementDefinition != NULL && maxDefLength > 0) arrangementDefinition[0] = '\0';
    return 0;
}

int LoadApplianceManufacturer(const char *title, const char *filePath)
{
    if (filePath == NULL || *filePath == 0) return 1; /* no manufacturer's appliances to load */
    FILE *file = filePath == NULL ? NULL : fopen(filePath, "r");
    if (file == NULL) return 0;
    fclose(file);
    return 1;
}

void SetCustomObject(const char *code, int id, int roomLayer, const char *propertyOverridesDefinition)
{
    free(custom_object_code);
    free(custom_object_overrides);
    custom_object_code = copy_text(code);
    custom_object_overrides = copy_text(propertyOverridesDefinition);
    custom_object_id = id;
    custom_object_layer = roomLayer;
}
