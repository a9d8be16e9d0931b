// Module chargé par ExampleJsInterop : demande une réponse à l'utilisateur par le prompt du navigateur.
export function showPrompt(message) {
    return prompt(message, '');
}
